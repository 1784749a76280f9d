/*
 * Declares a contract-named subtype of ReturnOptionsData for watch list preference lookups and
 * adds no members of its own.
 */
using System.Runtime.Serialization;
using ZalsaRen.InterAction.API.Common.Logging;
using ZalsaRen.InterAction.API.Transport.Objects;


namespace ZalsaRen.InterAction.API.Transport.Requests
{
    [DataContract(Name = "WatchListPreferencesReturnOptionsData", Namespace = "http://www.crm-platform.example/v1.0/API/Transport")]
    public class WatchListPreferencesReturnOptionsData : ReturnOptionsData
    {
    }
}
