/*
 * Extends the shared contact-search response (paging flag, total count, additional field
 * definitions) with the matched contacts list, and implements the two find-contacts interfaces
 * over it.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;
using ZalsaRen.InterAction.API.Transport.Objects;

namespace ZalsaRen.InterAction.API.Transport.Responses
{
    /// <summary>
    /// FindContacts Response
    /// </summary>
    [DataContract(Name = "FindContactsResponse", Namespace = "http://contacts-crm.example/v1.0/API/Transport")]
    public class FindContactsResponse : BaseFindContactsResponse, IFindContactsStandardResponse, IFindContactsResponse
    {
        /// <summary>
        /// Contacts
        /// </summary>
        [DataMember(IsRequired = false, Order = 1)]
        public List<ContactData> Contacts { get; set; }

        /// <summary>
        /// Gets the count of items.
        /// </summary>
        /// <returns>item count</returns>
        public override int? GetItemCount()
        {
            // Counts only this page's Contacts list and does not consult TotalCount; a null list
            // yields null, not 0.
            return Contacts?.Count;
        }
    }
}
