/*
 * Maps contact-alert options to transport data, requesting query results but not a total count,
 * and copying the notes and contacts flags as given.
 */
using ZalsaRen.InterAction.API.Transport.Requests;
using ZalsaRen.InterAction.API.Common.Enumeration;

namespace ZalsaRen.InterAction.API.DotNet.Manager.ReturnOptions
{
	public class ContactAlertReturnOptions : ReturnOptions<ContactAlertSortFields, ContactAlertReturnOptionsData>
	{
		public bool IncludeNotes { get; set; }
        public bool IncludeContacts { get; set; }
        public ContactLimitedReturnOptions ContactReturnOptions { get; set; }

		internal override ContactAlertReturnOptionsData BuildTransportReturnFields()
		{
			ContactAlertReturnOptionsData returnOptions = new ContactAlertReturnOptionsData();
			returnOptions.IncludeQueryResults = true;
			returnOptions.IncludeTotalCount = false;
			returnOptions.SortContext = BuildSortingInfo();
			returnOptions.IncludeContacts = IncludeContacts;
			returnOptions.IncludeNotes = IncludeNotes;
			// Nested contact options are sent whenever they are set, whatever IncludeContacts
			// says; when they are null, none are sent and none are created here.
			if (ContactReturnOptions != null)
            {
                returnOptions.ContactReturnOptions = ContactReturnOptions.BuildTransportReturnFields();
            }
			return returnOptions;
		}
	}
}
