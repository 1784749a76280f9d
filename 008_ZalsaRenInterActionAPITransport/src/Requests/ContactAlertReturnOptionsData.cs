/*
 * Extends ReturnOptionsData with two nullable include switches and nested limited contact return
 * options.
 */
using System.Runtime.Serialization;

namespace ZalsaRen.InterAction.API.Transport.Requests
{
    [DataContract(
        Name = "ContactAlertReturnOptionsData",
        Namespace = "http://www.interaction.example/v6.1/API/Transport")]
    public class ContactAlertReturnOptionsData : ReturnOptionsData
    {
        [DataMember(IsRequired = false, Order = 1)]
        public bool? IncludeNotes { get; set; }

        [DataMember(IsRequired = false, Order = 1)]
        public bool? IncludeContacts { get; set; }

        /// <summary>
        /// The nested options type is declared under a different contract namespace; the field is
        /// null when omitted, so a reader must check it before use.
        /// </summary>
        [DataMember(IsRequired = false, Order = 1)]
        public ContactLimitedReturnOptionsData ContactReturnOptions { get; set; }
    }
}
