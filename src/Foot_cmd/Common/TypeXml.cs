/*
 * Declares three enum members without explicit values, so they take 0, 1 and 2 in declaration
 * order.
 */
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using System.IO.Compression;
using System.Security.Policy;
using System.Windows.Forms;

namespace Foot_cmd.Common
{
    public enum TypeXml
    {
        自动登陆,
        帐号,
        密码
    }
}
