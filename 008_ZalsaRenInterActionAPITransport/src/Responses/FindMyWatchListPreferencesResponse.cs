/*
 * Returns a single watch list preferences object as a data contract.
 */
using ZalsaRen.InterAction.API.Transport.Objects;
using System.Runtime.Serialization;
using System.Xml.Serialization;

namespace ZalsaRen.InterAction.API.Transport.Responses
{
    [DataContract(Name = "FindMyWatchListPreferencesResponse", Namespace = "http://www.crm-platform.example/v1.0/API/Transport")]
    public class FindMyWatchListPreferencesResponse : BaseResponse
    {
        /// <summary>
        /// A single object, so there is no list to count and no GetItemCount override.
        /// </summary>
        [DataMember(Order = 1, IsRequired = false)]
        public WatchListPreferencesData WatchListPreferencesData { get; set; }
    }
}
