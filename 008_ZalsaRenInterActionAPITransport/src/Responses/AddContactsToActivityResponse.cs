using System.Runtime.Serialization;


namespace ZalsaRen.InterAction.API.Transport.Responses
{
    /// <summary>
    /// The AddContactsToActivity response
    /// </summary>
    [DataContract(Name = "AddContactsToActivityResponse", Namespace = "http://www.crm-platform.example/v1.0/API/Transport")]
    public class AddContactsToActivityResponse : BaseResponse
    {

    }
}
