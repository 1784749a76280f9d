// AUTO-GENERATED FILE - DO NOT EDIT
namespace ZalsaRen.InterAction.API.Common.Enumeration
{
    public enum LogAction
    {
        SQL = 1,
        RPCClient = 2,
        RPCHost = 3,
        Information = 4,
        ThirdParty = 5,
    }
}
