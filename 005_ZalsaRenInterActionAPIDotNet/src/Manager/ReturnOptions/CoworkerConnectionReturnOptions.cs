/*
 * Builds transport options for coworker connections; by default relationships are on, contacts are
 * off, and a fresh set of limited contact options is used.
 */
using ZalsaRen.InterAction.API.Transport.Requests;
using ZalsaRen.InterAction.API.Common.Enumeration;

namespace ZalsaRen.InterAction.API.DotNet.Manager.ReturnOptions
{
	public class CoworkerConnectionReturnOptions : ReturnOptions<SimpleSortFields, CoworkerConnectionReturnOptionsData>
    {
        public CoworkerConnectionReturnOptions()
        {
            IncludeContacts = false;
            IncludeRelationships = true;
            // ContactReturnOptions is read without a null check when building, so it must stay
            // non-null; this default covers callers who never set it.
            ContactReturnOptions = new ContactLimitedReturnOptions();
        }
        public bool IncludeContacts { get; set; }
        public bool IncludeRelationships { get; set; }

        public ContactLimitedReturnOptions ContactReturnOptions { get; set; }

        internal override CoworkerConnectionReturnOptionsData BuildTransportReturnFields()
        {
            // Query results and total count are always requested, and the nested contact options
            // are built even when IncludeContacts is false.
            return new CoworkerConnectionReturnOptionsData
            {
                IncludeQueryResults = true,
                IncludeTotalCount = true,
                SortContext = BuildSortingInfo(),
                ContactReturnOptions = ContactReturnOptions.BuildTransportReturnFields(),
                IncludeContacts = IncludeContacts,
                IncludeRelationships = IncludeRelationships,
            };
        }
	}
}
