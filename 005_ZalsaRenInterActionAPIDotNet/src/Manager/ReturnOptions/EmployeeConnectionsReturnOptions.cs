/*
 * Converts employee connection options to transport data. The three include flags are nullable and
 * are copied as they are, so a null reaches the transport unchanged instead of becoming false.
 */
using ZalsaRen.InterAction.API.Transport.Requests;
using ZalsaRen.InterAction.API.Common.Enumeration;

namespace ZalsaRen.InterAction.API.DotNet.Manager.ReturnOptions
{
	public class EmployeeConnectionsReturnOptions : ReturnOptions<RelationshipSortFields, EmployeeConnectionsReturnOptionsData>
	{
		public bool? IncludeContacts { get; set; }
		public ContactLimitedReturnOptions ContactReturnOptions { get; set; }
		public bool? IncludeRelationships { get; set; }
		public bool? IncludeCoworkerConnections { get; set; }

		internal override EmployeeConnectionsReturnOptionsData BuildTransportReturnFields()
		{
			EmployeeConnectionsReturnOptionsData returnOptions = new EmployeeConnectionsReturnOptionsData();
			returnOptions.IncludeQueryResults = true;
			returnOptions.IncludeTotalCount = true;
			returnOptions.SortContext = BuildSortingInfo();
			returnOptions.IncludeContacts = IncludeContacts;
			returnOptions.IncludeRelationships = IncludeRelationships;
			returnOptions.IncludeCoworkerConnections = IncludeCoworkerConnections;
			
			// Nested contact options are always sent: if none were set, default ones are created
			// and kept on this object.
			if (ContactReturnOptions == null)
			{
				ContactReturnOptions = new ContactLimitedReturnOptions();
			}

			returnOptions.ContactReturnOptions = ContactReturnOptions.BuildTransportReturnFields();

			return returnOptions;
		}
	}
}
