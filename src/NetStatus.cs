/*
 * Classifies network connectivity with fixed values 0 to 5, each carrying a Description attribute;
 * None, at 0, has an empty description.
 */
using System.ComponentModel;
using System.Net.NetworkInformation;

/// <summary>
/// 网络连通状态
/// </summary>
public enum NetStatus
{
    [Description("")]
    None = 0,
    [Description("网络未连接")]
    Ununited = 1,
    [Description("采用调治解调器上网")]
    ModemAccessInternet = 2,
    [Description("采用网卡上网")]
    NetworkCard = 3,
    [Description("采用调治解调器上网,但是联不通指定网络")]
    ModemAccessInternetImpassability = 4,
    [Description("采用网卡上网,但是联不通指定网络")]
    NetworkCardImpassability = 5
}
