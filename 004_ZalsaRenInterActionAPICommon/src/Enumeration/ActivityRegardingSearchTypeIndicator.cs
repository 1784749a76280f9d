// AUTO-GENERATED FILE - DO NOT EDIT
namespace ZalsaRen.InterAction.API.Common.Enumeration
{
    public enum ActivityRegardingSearchTypeIndicator
    {
        /// <summary>
        /// Activities setup as regarding a global activity are returned. Use of this value causes
        /// erroneous data to be returned for Firms with a version less than InterAction 7.4.
        /// </summary>
        IncludeGlobal = 0,
        /// <summary>
        /// Activities setup as regarding a Folder are returned. Use of this value causes
        /// erroneous data to be returned for Firms with a version less than InterAction 7.4.
        /// </summary>
        IncludeFolder = 1,
        IncludeProject = 2,
        IncludeGlobalOrFolder = 3,
        /// <summary>
        /// Activities setup as regarding a Global or a Folder are returned. Use of this value causes
        /// erroneous data to be returned for Firms with a version less than InterAction 7.0.
        /// </summary>
        All = 4,
    }
}
