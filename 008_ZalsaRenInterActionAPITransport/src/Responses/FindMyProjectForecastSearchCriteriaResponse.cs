/*
 * Returns a single saved project forecast search criteria object, whose type comes from the
 * requests namespace.
 */
using ZalsaRen.InterAction.API.Transport.Requests;
using System.Runtime.Serialization;
using System.Xml.Serialization;

namespace ZalsaRen.InterAction.API.Transport.Responses
{
    [DataContract(Name = "FindMyProjectForecastSearchCriteriaResponse", Namespace = "http://www.crm-platform.example/v1.0/API/Transport")]
    public class FindMyProjectForecastSearchCriteriaResponse : BaseResponse
    {
        /// <summary>
        /// EmitDefaultValue true writes the element even when the property is null; that is also
        /// the attribute's default.
        /// </summary>
        [DataMember(Order = 1, IsRequired = false, EmitDefaultValue = true)]
        public ProjectForecastSearchCriteriaData ProjectForecastSearchCriteria { get; set; }
    }
}
