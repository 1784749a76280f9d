using System;
using System.Runtime.Serialization;
using ZalsaRen.InterAction.API.Common;


namespace ZalsaRen.InterAction.API.Transport.Objects
{
	/// <summary>
	/// Data contract object for transporting usage information
	/// </summary>
	[DataContract(Name = "UsageElementData", Namespace = Constants.ContractNamespace)]
    public class UsageEntryData: TransportDataObject
    {
		/// <summary>
		/// UserId of user initiating this record
		/// </summary>
		[DataMember(IsRequired = false, Order = 1)]
        public String UserId;

		/// <summary>
		/// If call is made in context of a proxy user
		/// </summary>
		[DataMember(IsRequired = false, Order = 1)]
        public String ProxyUserId;

		/// <summary>
		/// Type of operations/event :OpenVirtualMatter,OpenVirtualContact
		///                           OpenMatter,OpenContact, OpenOpportunity
		///                           OpenEngagement,OpenWebPage,SendCare,
		///                           ActivityLogged,QlikView,InfoTile
		/// </summary>
		[DataMember(IsRequired = false, Order = 1)]
        public String EventType;

		/// <summary>
		/// MatterId or ContactId or EngagementId or
		///MarketingCampaignId or OpportunityId
		/// </summary>
		[DataMember(IsRequired = false, Order = 1)]
        public Guid ElementId;

		/// <summary>
		/// Name(url) associated with the ElementId
		/// </summary>
		[DataMember(IsRequired = false, Order = 1)]
        public String ElementName;

		/// <summary>
		/// area, the event occurred in(OpenMatter, OpenOpportunity, OpenProjectView,
		///                           OpenContact, OpenEngagement, OpenProject,
		///                           OpenWebUrl, OpenOutlook, OpenMarketingCampaign,
		///                           OpenCare, OpenInfoTile)
		/// </summary>
		[DataMember(IsRequired = false, Order = 1)]
        public String Area;

		/// <summary>
		/// InterAction client, corresponds with a line(ASK/TRACK/DESKTOP/WEBACCESS/MOBILE)
		/// </summary>
		[DataMember(IsRequired = false, Order = 1)]
        public String Client;

		/// <summary>
		/// InterAction client version
		/// </summary>
		[DataMember(IsRequired = false, Order = 1)]
        public String ClientVersion;

		/// <summary>
		/// An indication of where the client was launched from
		/// </summary>
		[DataMember(IsRequired = false, Order = 1)]
        public String ClientEnvironment;

		/// <summary>
		/// The date and time the event occurred
		/// </summary>
		[DataMember(IsRequired = false, Order = 1)]
        public DateTime EventDateTimeUTC;		
	}
}
