namespace ZalsaRen.InterAction.API.Transport.Objects
{
    using System.Runtime.Serialization;

    /// <summary>
    /// A container for sending and receiving information regarding Folder Data Change Management configuration to the API server, for use in the REST API.
    /// </summary>
    [DataContract(Namespace = Namespaces.API)]
    public class DataChangeManagementFolderConfigurationData
    {
        /// <summary>
        /// Gets or Sets add link request action.
        /// </summary>      
        [DataMember(Order = 1)]
        public string AddLinkRequestAction { get; set; }

        /// <summary>
        /// Gets or Sets add link Follow Up Text
        /// </summary>      
        [DataMember(Order = 1)]
        public DataChangeManagementFollowUpTextData AddLinkFollowUpText { get; set; }

        /// <summary>
        /// Gets or Sets remove link request action
        /// </summary>       
        [DataMember(Order = 1)]
        public string RemoveLinkRequestAction { get; set; }

        /// <summary>
        /// Gets or Sets remove link Follow Up Text.
        /// </summary>      
        [DataMember(Order = 1)]
        public DataChangeManagementFollowUpTextData RemoveLinkFollowUpText { get; set; }

        /// <summary>
        /// Gets or Sets the Link Request permitted Group 
        /// </summary>       
        [DataMember(Order = 1)]
        public UserGroupingData LinkRequestPermittedGroup { get; set; }

        /// <summary>
        /// Gets or Sets is Link Request Permitted
        /// </summary>       
        [DataMember(Order = 1)]
        public bool IsLinkRequestPermitted { get; set; }

        /// <summary>
        /// Gets or Sets the link ticket owner.
        /// </summary>      
        [DataMember(Order = 1)]
        public UserGroupingData LinkTicketOwner { get; set; }

        /// <summary>
        /// Gets or Sets the Data Request Ticket owner
        /// </summary>     
        [DataMember(Order = 1)]
        public UserGroupingData ContactDataTicketOwner { get; set; }

        /// <summary>
        /// Gets or Sets a value indicating whether the contact Data Ticket Owner Manages User Request.
        /// </summary>     
        [DataMember(Order = 1)]
        public bool ContactDataTicketOwnerManagesUserRequest { get; set; }

        /// <summary>
        /// Gets or Sets the Rule Collection Id
        /// </summary>     
        [DataMember(Order = 1)]
        public string RuleCollectionId { get; set; }

        /// <summary>
        /// Gets or Sets the Priority
        /// </summary>         
        [DataMember(Order = 1)]
        public int Priority { get; set; }

        /// <summary>
        /// Gets or Sets the update action.
        /// </summary>       
        [DataMember(Order = 1)]
        public string UpdateAction { get; set; }   
    }
}
