using ZalsaRen.InterAction.API.Common.Enumeration;
using Interface.Foundation.Common;
using System;

namespace ZalsaRen.InterAction.API.DotNet.Domain.ContactLists
{
    /// <summary>
    /// This class is responsible for collecting the information related to Users/Teams AccessRights
    /// for a SourceContList; 
    /// </summary>
    public class FolderAccessRights : DomainObject
    {
        #region FieldsAndProperties

        /// <summary>
        /// Gets or sets the Access for the Folder ( as in Access.IsReadAllowed, Access.IsAddContactAllowed etc)
        /// </summary>
        public FolderRights Access { get; set; }

        /// <summary>
        /// Gets or sets the Accessor Identifier. Examples inlcude : Myself, Groups , Other Users etc.
        /// </summary>
        public DomainId AccessorId { get; set; }

        /// <summary>
        /// Gets or sets the Type of Access of this Folder for a given Accessor.(eg, USER , TEAM , MYSELF)        
        /// </summary>
        public UserGroupingType UserGroupingType { get; set; }
        #endregion

        #region Constructors

        /// <summary>
        /// No Argument Constructor
        /// </summary>
        public FolderAccessRights() { }
        #endregion
    }
}
