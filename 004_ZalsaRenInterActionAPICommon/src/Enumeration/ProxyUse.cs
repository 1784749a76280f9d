// AUTO-GENERATED FILE - DO NOT EDIT
namespace ZalsaRen.InterAction.API.Common.Enumeration
{
    public enum ProxyUse
    {
        ProxiesFor = 0,
        IsAProxyFor = 1,
    }
}
