// AUTO-GENERATED FILE - DO NOT EDIT
namespace ZalsaRen.InterAction.API.Common.Enumeration
{
    public enum UserContactStatus
    {
        Standard = 0,
        PossibleDuplicate = 1,
        /// <summary>
        /// Not available for use.
        /// </summary>
        Merged = 2,
    }
}
