using System.Runtime.Serialization;

namespace ZalsaRen.InterAction.API.Transport.Responses
{
    /// <summary>
    /// DeleteContactCategory Response
    /// </summary>
    [DataContract(Name = "DeleteContactCategoryResponse", Namespace = "http://contacts-crm.example/v6.1/API/Transport")]
    public class DeleteContactCategoryResponse : BaseResponse
    {
    }
}
