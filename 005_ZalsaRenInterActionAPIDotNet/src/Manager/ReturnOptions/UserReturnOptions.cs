using ZalsaRen.InterAction.API.Common.Enumeration;
using ZalsaRen.InterAction.API.Transport.Requests;

namespace ZalsaRen.InterAction.API.DotNet.Manager.ReturnOptions
{
	/// <summary>
	/// Detailed return options for user records.
	/// </summary>
	public class UserReturnOptions : ReturnOptions<UserSortFields, UserReturnOptionsData>
	{
		/// <summary>
		/// Specifies whether or not contact information should be included within the returned user records.
		/// </summary>
		public bool IncludeContact { get; set; }

		/// <summary>
		/// Specifies optional return options related to User Contact information. If not specified, but, IncludeContact is true, full contact information with detail options will be used.
		/// </summary>
		public ContactLimitedReturnOptions ContactReturnOptions { get; set; }

		/// <summary>
		/// Builds the transport options; contact options are only attached when IncludeContact is
		/// true.
		/// </summary>
		internal override UserReturnOptionsData BuildTransportReturnFields()
		{
			UserReturnOptionsData result = new UserReturnOptionsData();
			result.IncludeQueryResults = true;
			result.IncludeTotalCount = true;
			result.SortContext = BuildSortingInfo();
			result.IncludeContact = IncludeContact;
			if (IncludeContact)
			{
				// Assigns a default back onto the property, so after one build
				// ContactReturnOptions is no longer null and later builds reuse the same instance.
				if (ContactReturnOptions == null)
				{
					ContactReturnOptions = new ContactLimitedReturnOptions();
				}

				result.ContactReturnOptions = ContactReturnOptions.BuildTransportReturnFields();
			}

			return result;
		}
	}

}
