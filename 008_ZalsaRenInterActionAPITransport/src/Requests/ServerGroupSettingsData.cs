using ZalsaRen.InterAction.API.Common;
using ZalsaRen.InterAction.API.Transport.Objects;
using System.Runtime.Serialization;

namespace ZalsaRen.InterAction.API.Transport.Requests
{
    /// <summary>
    /// Both values travel as strings. Any parsing of ServerGroupSetting as a true or false flag
    /// happens on the receiving side.
    /// </summary>
    [DataContract(Name = "ServerGroupSettingsData", Namespace = Constants.ContractNamespace)]
    public class ServerGroupSettingsData : TransportDataObject
    {
        /// <summary>
        /// Setting value when true mean all servergroup shares to given user
        /// When this value is false allow user to choose specific servergroup from ServerGroupName
        /// If a server group is set to private, folders will not be created in IAWeb for each user. 
        /// When an administrator chooses a specific SG, a folder is created tying that user to a SG 
        /// and IAWeb has visibility to the specified server group only.
        /// </summary>
        [DataMember(IsRequired = false, Order = 1)]
        public string ServerGroupSetting { get; set; }

        /// <summary>
        /// Server Group Name
        /// </summary>
        [DataMember(IsRequired = false, Order = 1)]
        public string ServerGroupName { get; set; }
    }
}
