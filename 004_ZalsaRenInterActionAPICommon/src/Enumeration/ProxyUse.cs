// AUTO-GENERATED FILE - DO NOT EDIT
namespace ZalsaRen.InterAction.API.Common.Enumeration
{
    public enum ProxyUse
    {
        ProxiesFor = 0,
        IsAProxyFor = 1,
        Other = 2,
        Proxy = 3,
        UPAccess = 4,
    }
}
