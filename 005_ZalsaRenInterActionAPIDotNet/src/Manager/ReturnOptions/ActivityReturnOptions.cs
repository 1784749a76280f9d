/*
 * Turns activity query settings into the ActivityReturnOptionsData used by the transport layer.
 * The caller sets the public options, then BuildTransportReturnFields copies them into a new data
 * object along with the base class's sort context.
 */
using ZalsaRen.InterAction.API.Common.Enumeration;
using ZalsaRen.InterAction.API.Transport.Requests;

namespace ZalsaRen.InterAction.API.DotNet.Manager.ReturnOptions
{
	public class ActivityReturnOptions : ReturnOptions<ActivitySortFields, ActivityReturnOptionsData>
	{
		/// <summary>
		/// A new instance asks for notes but not for the originator contact.
		/// </summary>
		public ActivityReturnOptions()
		{
			IncludeNotes = true;
			IncludeOriginatorContact = false;
		}

		public bool IncludeNotes { get; set; }

		public bool IncludeOriginatorContact { get; set; }

		public ContactLimitedReturnOptions OriginatorContactReturnOptions { get; set; }

		internal override ActivityReturnOptionsData BuildTransportReturnFields()
		{
			var activityReturnOptions = new ActivityReturnOptionsData
			                            {
				                            IncludeQueryResults = true, 
											IncludeTotalCount = true,
											SortContext = BuildSortingInfo(),
											IncludeNotes = IncludeNotes, 
											IncludeOriginatorContact = IncludeOriginatorContact
			                            };

			// Without nested contact options the data field stays unset, so only the include flag
			// goes out.
			if (OriginatorContactReturnOptions != null)
			{
				activityReturnOptions.OriginatorContactReturnOptions = OriginatorContactReturnOptions.BuildTransportReturnFields();
			}

			return activityReturnOptions;
		}
	}
}
