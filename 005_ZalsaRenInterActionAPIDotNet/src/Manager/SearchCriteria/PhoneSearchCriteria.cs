using System;
using ZalsaRen.InterAction.API.Common;
using ZalsaRen.InterAction.API.Common.Enumeration;
using Interface.Foundation.Common;
using ZalsaRen.InterAction.API.DotNet.Manager.Cache;
using ZalsaRen.InterAction.API.Transport.Requests;

namespace ZalsaRen.InterAction.API.DotNet.Manager.SearchCriteria
{
    public class PhoneSearchCriteria : SearchCriteria<PhoneSearchCriteriaData>, IBasicIdCriteria
    {
        /// <summary>
        /// Initializes a new instance with the default phone flags.
        /// </summary>
        public PhoneSearchCriteria()
        {
            // New instances start with this flag value, in the same way as the electronic address
            // criteria.
            PhoneFlags = (ZalsaRen.InterAction.API.Common.Enumeration.PhoneFlags)75;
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

        /// <summary>
        /// Specifies whether to exclude non-primary folders
        /// </summary>
        /// <value>Boolean</value>
        public Nullable<bool> SearchAllFolders { get; set; }

        /// <summary>
        /// Gets or sets the flag for specifying which type of phones to retrieve
        /// </summary>
        ///<value>PhoneFlags</value>
        public Nullable<PhoneFlags> PhoneFlags { get; set; }

        #endregion
        /// <summary>
        /// Populates the transport query fields.
        /// </summary>
        /// <param name="transportQueryFields">The fields.</param>
        protected override void PopulateTransportQueryFields(PhoneSearchCriteriaData transportQueryFields)
        {
            transportQueryFields.Id = GetValueAsString(this.Id);
            transportQueryFields.ContactId = GetValueAsString(this.ContactId);
            // The folder list is always sent, even when it is empty. It holds at most one id.
            transportQueryFields.FolderIds = new System.Collections.Generic.List<string>();
            if (this.FolderId != null)
            {
                transportQueryFields.FolderIds.Add(this.FolderId.ToString());
            }
            transportQueryFields.SearchAllFolders = SearchAllFolders;
            transportQueryFields.PhoneFlags = this.GetValueAsString(this.PhoneFlags);
        }
    }
}
