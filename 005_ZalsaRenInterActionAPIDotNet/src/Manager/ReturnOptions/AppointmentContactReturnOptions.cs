/*
 * Builds transport options for appointment contacts: query results and total count are always
 * requested, sort levels come from SortContext, and contact options are sent only when
 * IncludeContacts is true.
 */
using ZalsaRen.InterAction.API.Transport.Requests;
using ZalsaRen.InterAction.API.Common.Enumeration;

namespace ZalsaRen.InterAction.API.DotNet.Manager.ReturnOptions
{
	public class AppointmentContactReturnOptions : ReturnOptions<ContactSortFields, AppointmentContactReturnOptionsData>
	{
		public bool IncludeContacts { get; set; }
		public ContactLimitedReturnOptions ContactReturnOptions { get; set; }

		internal override AppointmentContactReturnOptionsData BuildTransportReturnFields()
		{
			AppointmentContactReturnOptionsData returnOptions = new AppointmentContactReturnOptionsData();
			returnOptions.IncludeQueryResults = true;
			returnOptions.IncludeTotalCount = true;
			returnOptions.SortContext = BuildSortingInfo();
			returnOptions.IncludeContacts = IncludeContacts;
			
			if (IncludeContacts)
			{
				// Building changes this object, because a missing ContactReturnOptions is replaced
				// by default options that are kept for later builds.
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
