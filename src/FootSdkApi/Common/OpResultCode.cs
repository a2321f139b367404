/*
 * Lists operation result codes with fixed values, from Success at 0 to AuthInvalid at 6, each
 * carrying a Description attribute with its display text.
 */
using System.ComponentModel;
using System.Security.Policy;

namespace FootSdkApi.Common
{
    public enum OpResultCode
    {
        [Description("操作成功")]
        Success = 0,
        [Description("操作失败")]
        Fail = 1,
        [Description("操作引发错误")]
        Error = 2,
        [Description("指定参数的数据不存在")]
        QueryNull = 3,
        [Description("输入信息验证失败")]
        ValidError = 4,
        [Description("登录token失效")]
        LoginInvalid = 5,
        [Description("身份认证信息错误")]
        AuthInvalid = 6
    }
}
