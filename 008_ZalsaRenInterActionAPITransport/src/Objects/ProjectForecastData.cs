/*
 * Wraps a list of forecast stages. The list is not initialized, so it is null until it is set or
 * deserialized.
 */
using System.Runtime.Serialization;
using System.Collections.Generic;

namespace ZalsaRen.InterAction.API.Transport.Objects
{
    [DataContract(Name = "ProjectForecastData", Namespace = "http://www.interaction.com/v1.0/API/Transport")]
    public class ProjectForecastData : TransportDataObject
    {
        [DataMember(IsRequired = false, Order = 1)]
        public List<ProjectForecastStageData> ProjectForecastStages { get; set; }
    }
}
