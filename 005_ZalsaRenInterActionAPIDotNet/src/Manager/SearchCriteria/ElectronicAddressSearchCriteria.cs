using System;
using ZalsaRen.InterAction.API.Common;
using ZalsaRen.InterAction.API.Common.Enumeration;
using Interface.Foundation.Common;
using ZalsaRen.InterAction.API.DotNet.Manager.Cache;
using ZalsaRen.InterAction.API.Transport.Requests;

namespace ZalsaRen.InterAction.API.DotNet.Manager.SearchCriteria
{
    public class ElectronicAddressSearchCriteria : SearchCriteria<ElectronicAddressSearchCriteriaData>, IBasicIdCriteria
    {
        /// <summary>
        /// Initializes a new instance with the default electronic address flags.
        /// </summary>
        public ElectronicAddressSearchCriteria()
        {
            // Every new instance starts with this flag value, so a caller who sets nothing still
            // filters by it. Setting the property to null clears it.
            ElectronicAddressFlags = (ZalsaRen.InterAction.API.Common.Enumeration.ElectronicAddressFlags)75;
        }

        #region Properties

        /// <summary>
        /// Gets or sets the id.
        /// </summary>
        /// <value>The id.</value>
        public DomainId Id { get; set; }

        /// <summary>
        /// Gets or sets the contact id.
        /// </summary>
        /// <value>The contact id.</value>
        public DomainId ContactId { get; set; }

        /// <summary>
        /// Gets or sets the folder ids.
        /// </summary>
        /// <value>The folder ids.</value>
        public DomainId FolderId { get; set; }

        ///<summary>
        /// Specifies whether to exclude non-primary folders
        ///</summary>
        ///<value>Boolean</value>
        public Nullable<bool> SearchAllFolders { get; set; }

        /// <summary>
        /// Gets or sets the flag for specifying which type of Electronic Addresses to retrieve
        /// </summary>
        ///<value>ElectronicAddressFlags</value>
        public Nullable<ElectronicAddressFlags> ElectronicAddressFlags { get; set; }
        #endregion
        /// <summary>
        /// Populates the transport query fields.
        /// </summary>
        /// <param name="transportQueryFields">The fields.</param>
        protected override void PopulateTransportQueryFields(ElectronicAddressSearchCriteriaData transportQueryFields)
        {
            transportQueryFields.Id = GetValueAsString(this.Id);
            transportQueryFields.ContactId = GetValueAsString(this.ContactId);
            // The folder list is always sent, even when it is empty. It holds at most the one
            // folder id.
            transportQueryFields.FolderIds = new System.Collections.Generic.List<string>();
            if (this.FolderId != null)
            {
                transportQueryFields.FolderIds.Add(this.FolderId.ToString());
            }
            transportQueryFields.SearchAllFolders = SearchAllFolders;
            // When the flags are null, the request gets whatever GetValueAsString returns for
            // null.
            transportQueryFields.ElectronicAddressFlags = this.GetValueAsString(ElectronicAddressFlags);
        }
    }
}
