using ZalsaRen.InterAction.API.Common.Enumeration;

namespace ZalsaRen.InterAction.API.DotNet.Domain.ContactLists
{
    /// <summary>
    /// This class is responsible for collecting Folder MembershipRules
    /// for a Folder; 
    /// </summary>
    class FolderMember
    {
        #region Constructors

        /// <summary>
        /// No Argument Constructor
        /// </summary>
        public FolderMember() { }
        #endregion
    }
}
