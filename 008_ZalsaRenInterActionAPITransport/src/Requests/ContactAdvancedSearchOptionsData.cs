using System.Runtime.Serialization;
using ZalsaRen.InterAction.API.Transport.Objects;

namespace ZalsaRen.InterAction.API.Transport.Requests
{
    /// <summary>
    /// Criteria used in searching Contacts
    /// </summary>
    [DataContract(Name = "ContactAdvancedSearchOptionsData", Namespace = "http://www.interaction.com/v1.0/API/Transport")]
    public class ContactAdvancedSearchOptionsData : TransportDataObject
    {
        #region DataMembers

        /// <summary>
        /// Folder Scope Options. This property gives the client 3 options:
        ///     1. Limit to USER's folders = 1 -> search only those folders that the current user is a member of. 
        ///     2. Limit to USER's firm = 2 -> search all folders that the user's firm is a member of. 
        ///     3. Limit to all folders = 3 -> no limit, searches all existing folders in the DB. 
        /// </summary>
        [DataMember(IsRequired = false, Order = 1)]
        public string UserFirmScope { get; set; }

        /// <summary>
        /// Setting this property to TRUE will limit the search to only contacts that are explicitly related  
        /// to the ACTIVE user folder. This basically emulates the USER folder even when all folders are searchable. 
        /// </summary>
        [DataMember(IsRequired = false, Order = 1)]
        public bool? IsAssociatedToActiveUser { get; set; }
        
        /// <summary>
        /// Setting this property to TRUE will explicitly search all folders. This property overrides the UserFirmScope property.
        /// This is basically a toggle button for search all folders or not.
        /// </summary>
        [DataMember(IsRequired = false, Order = 1)]
        public bool? SearchAllFolders { get; set; }

        /// <summary>
        /// Setting this property to TRUE will include the contact records of the 
        /// InteliMerge DUPLICATES folder in the search. 
        /// </summary>
        [DataMember(IsRequired = false, Order = 1)]
        public bool? IncludeContactsInDuplicatesFolder { get; set; }

        #endregion
    }
}
