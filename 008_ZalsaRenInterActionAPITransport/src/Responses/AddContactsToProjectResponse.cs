/*
 * Wraps a list of AddContactToProjectResponse items, each with its own IsSuccessful flag. The list
 * is optional and starts out null.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;


namespace ZalsaRen.InterAction.API.Transport.Responses
{
    /// <summary>
    /// The AddContacts to Project response
    /// </summary>
    [DataContract(Name = "AddContactsToProjectResponse", Namespace = "http://www.crm-platform.example/v1.1/API/Transport")]
    public class AddContactsToProjectResponse : BaseResponse
    {
        [DataMember(IsRequired = false, Order = 1)]
        public List<AddContactToProjectResponse> AddContactToProjectResponses { get; set; }
    }
}
