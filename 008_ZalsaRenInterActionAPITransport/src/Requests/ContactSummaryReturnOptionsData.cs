namespace ZalsaRen.InterAction.API.Transport.Requests
{
	using System;
	using System.Runtime.Serialization;

	#region ContactSummaryReturnOptionsData

	/// <summary>
	/// Describes the collection of data returned that meet the search criteria.
	/// </summary>
	[DataContract( Name = "ContactSummaryReturnOptionsData", Namespace = "http://www.crm-schemas.example/v1.0/API/Transport" )]
	public class ContactSummaryReturnOptionsData : ReturnOptionsData
	{
		/// <summary>
		/// Identifies the item that will be returned for contact.
		/// </summary>
		[DataMember(Order = 1)]
		public IncludeFlags IncludeFlagsValue { get; set; }

		/// <summary>
		/// Identifies the maximum number of days from the current date in the past that is used to determine whether an object qualifies as a history item to be returned.
		/// </summary>
		[DataMember(EmitDefaultValue = false, Order = 1)]
		public int? ActivityHistoryDays { get; set; }


		/// <summary>
		/// Identifies the maximum number of days from the current date in the future that is used to determine whether an object qualifies as a upcoming item to be returned.
		/// </summary>
		[DataMember(EmitDefaultValue = false, Order = 1)]
		public int? UpcomingEventsDays { get; set; }

		/// <summary>
		/// Identifies the maximum number of connections with connected types to count that will be returned for each contact id.
		/// </summary>
		[DataMember(EmitDefaultValue = false, Order = 1)]
		public int? MostContactConnections { get; set; }

		/// <summary>
		/// Identifies the maximum number of days from the current date in the past that is used to determine whether an object qualifies as a won opportuntiy to be returned.
		/// </summary>
		[DataMember(EmitDefaultValue = false, Order = 1)]
		public int? WonOpportunitiesHistoryDays { get; set; }
	
		/// <summary>
		/// Bit value flags indicating what will and will not be returned for the ContactData entity.
		/// If other specific Connection return options are set to "false", it will override the 
		/// corresponding bit value in this flag.
		/// </summary>
		[Flags]
		public enum IncludeFlags
		{
			/// <summary>
			/// Returns the connections of the given contact.
			/// </summary>
			Connections = 1 << 0,
			/// <summary>
			/// Returns the coworkers of the given employee.
			/// </summary>
			CoWorkers = 1 << 1,
			/// <summary>
			/// Returns the list of activity items associated with the given contact.
			/// </summary>
			UpcomingActivities = 1 << 2,
			/// <summary>
			/// Returns the list of past activity items associated with the given contact.
			/// </summary>
			PastActivities = 1 << 3,
			/// <summary>
			/// Returns the collection of membership contacts in the groups, if the contact is a group.
			/// </summary>
			Memberships = 1 << 4,
			/// <summary>
			/// Returns the notes associated with the given contact.
			/// </summary>
			Notes = 1 << 5,
			/// <summary>
			/// Returns the contact.
			/// </summary>
			Contact = 1 << 6,
			/// <summary>
			/// Returns the last activity of the given contact.
			/// </summary>
			LastActivity = 1 << 7,
			/// <summary>
			/// Returns the open opportunities count request.
			/// </summary>
			OpenOpportunities = 1 << 8,
			/// <summary>
			/// Identifies whether to return open matters count.
			/// When true, only those matters where due date lies between the current date
			/// and the specified number of days in the past.
			/// </summary>
			OpenMatters = 1 << 9,
			/// <summary>
			/// Identifies whether to return won opportunities count.
			/// When true, only those opportunities where dates reported lie between the
			/// current date and the specified number of days in the past.
			/// </summary>
			WonOpportunities = 1 << 10,
			/// <summary>
			/// Identifies whether to return contact connection count a list of contacts,
			/// their static connection counts between the contact and the connected contact entity types.
			/// </summary>
			ConnectionsSummary = 1 << 11,
			/// <summary>
			/// Includes the engagements in the response
			/// </summary>
			Engagements = 1 << 12,
			/// <summary>
			/// Returns everything.
			/// </summary>
			All = ushort.MaxValue,

			AllCoWorkers = CoWorkers, PersonalCoWorkers = 1 << 13, MutualConnections = 1 << 14
		}
	}
	#endregion ContactSummaryReturnOptionsData
}
