// AUTO-GENERATED FILE - DO NOT EDIT
namespace ZalsaRen.InterAction.API.Common.Enumeration
{
    public enum DeleteActionIndicator
    {
        Delete = 0,
        /// <summary>
        /// This value is not available for deletion of Contact. Trying to delete a contact
        /// with this option will return an error. 
        /// </summary>
        Archive = 1,
        DeleteSharedFolderIfPossible = 2,
        Unknown = -1,
    }
}
