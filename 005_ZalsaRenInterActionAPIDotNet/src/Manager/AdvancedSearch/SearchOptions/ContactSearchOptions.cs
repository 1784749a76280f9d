/*
 * Collects optional contact advanced-search flags and copies only the ones a caller has set into a
 * new ContactAdvancedSearchOptionsData for the transport layer. Each property is nullable, so null
 * means "not specified" and leaves the matching transport field at whatever the new data object
 * starts with.
 */
using ZalsaRen.InterAction.API.Common.Enumeration;
using ZalsaRen.InterAction.API.DotNet.Manager;
using ZalsaRen.InterAction.API.DotNet.Manager.AdvancedSearch;
using ZalsaRen.InterAction.API.Transport.Requests;

namespace ZalsaRen.InterAction.API.DotNet.Manager.AdvancedSearch.SearchOptions
{
    public class ContactSearchOptions
    {
        public UserFirmScopeIndicator? UserFirmScope { get; set; }
        public bool? SearchAllFolders { get; set; }
        public bool? IsAssociatedToActiveUser { get; set; }
        public bool? IncludeContactsInDuplicatesFolder { get; set; }

        internal ContactAdvancedSearchOptionsData BuildTransportReturnFields()
        {
            ContactAdvancedSearchOptionsData transportSearchOptions = new ContactAdvancedSearchOptionsData();

            if (this.UserFirmScope != null)
            {
                // ToString on a set nullable enum gives the member's name as text rather than its
                // number, which is the form the string-typed transport field takes.
                transportSearchOptions.UserFirmScope = this.UserFirmScope.ToString();
            }

            if (this.SearchAllFolders != null)
            {
                transportSearchOptions.SearchAllFolders = this.SearchAllFolders;
            }

            if (this.IsAssociatedToActiveUser != null)
            {
                transportSearchOptions.IsAssociatedToActiveUser = this.IsAssociatedToActiveUser;
            }

            // HasValue is the same test as the != null checks above, written another way.
            if (this.IncludeContactsInDuplicatesFolder.HasValue)
            {
                transportSearchOptions.IncludeContactsInDuplicatesFolder = this.IncludeContactsInDuplicatesFolder;
            }

            return transportSearchOptions;
        }
    }
}
