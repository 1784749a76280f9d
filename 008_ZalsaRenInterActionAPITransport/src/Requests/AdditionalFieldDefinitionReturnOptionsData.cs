using System.Runtime.Serialization;

namespace ZalsaRen.InterAction.API.Transport.Requests
{
    /// <summary>
    /// The available options for the resultant return set of Additional Field Definitions.
    /// </summary>
    [DataContract(Name = "AdditionalFieldDefinitionReturnOptionsData", Namespace = "http://www.interaction.com/v1.0/API/Transport")]
    public class AdditionalFieldDefinitionReturnOptionsData : ReturnOptionsData
    {
        // Intentionally Left Blank
        // This object exists in the event that options will one day exist on it but do not currently.
    }
}
