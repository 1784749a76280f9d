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
        Authenticate = 6,
        DotNetAPI = 7,
        DotNetAPIError = 8,
        Message = 9,
        ProxyRequest = 10,
        CodedException = 11,
        ExceptionOccured = 12,
        Log = 13,
        RetrieveFailure = 14,
        UserAuthenticated = 15,
    }
}
