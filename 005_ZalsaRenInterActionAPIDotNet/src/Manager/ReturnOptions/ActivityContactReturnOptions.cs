/*
 * Turns the public activity-contact options into transport data, always asking for query results
 * and a total count, and attaching nested contact options only when contacts are requested.
 */
using ZalsaRen.InterAction.API.Transport.Requests;
using ZalsaRen.InterAction.API.Common.Enumeration;

namespace ZalsaRen.InterAction.API.DotNet.Manager.ReturnOptions
{
	public class ActivityContactReturnOptions : ReturnOptions<ContactSortFields, ActivityContactReturnOptionsData>
	{
		public bool IncludeContacts { get; set; }
		public ContactLimitedReturnOptions ContactReturnOptions { get; set; }

		internal override ActivityContactReturnOptionsData BuildTransportReturnFields()
		{
			ActivityContactReturnOptionsData returnOptions = new ActivityContactReturnOptionsData();
			returnOptions.IncludeQueryResults = true;
			returnOptions.IncludeTotalCount = true;
			returnOptions.SortContext = BuildSortingInfo();
			returnOptions.IncludeContacts = IncludeContacts;
			
			if (IncludeContacts)
			{
				// When contacts are requested but no nested options were set, default
				// ContactLimitedReturnOptions are created and stored back on this object, so the
				// property reads non-null afterwards.
				if (ContactReturnOptions == null)
				{
					ContactReturnOptions = new ContactLimitedReturnOptions();
				}

				returnOptions.ContactReturnOptions = ContactReturnOptions.BuildTransportReturnFields();
			}

			return returnOptions;
		}
	}
}
