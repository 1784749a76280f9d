using System.Runtime.Serialization;

namespace ZalsaRen.InterAction.API.Transport.Responses
{
    /// <summary>
    /// Adds to my frequently used folders response
    /// </summary>
    [DataContract(Name = "AddToMyFrequentlyUsedFoldersResponse",
        Namespace = "http://contacts-crm.example/v1.0/API/Transport")]
    public class AddToMyFrequentlyUsedFoldersResponse : BaseResponse
    {
    }
}
