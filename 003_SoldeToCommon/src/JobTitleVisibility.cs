/*
 * Placement options for a job title; many aliases map onto the first three values 0, 1 and 2.
 */
namespace SoldeTo.Common
{
    public enum JobTitleVisibility
    {
        NoJobTitle = 0,
        SameRow = 1,
        NextRow = 2,
        None = NoJobTitle,
        Non = NoJobTitle,
        Hidden = NoJobTitle,
        Invisible = NoJobTitle,
        Unset = NoJobTitle,
        SameLine = SameRow,
        Same_Row = SameRow,
        DisplayInSameLine = SameRow,
        NextToName = SameRow,
        JobTitleNextToName = SameRow,
        OnPersonLine = SameRow,
        WithName = SameRow,
        SeparateLine = NextRow,
        DisplayInSeparateLine = NextRow,
        OnSeparateLine = NextRow,
        JobTitleInNewLine = NextRow,
        Beneath = NextRow,
        /// <summary>
        /// From here values are explicit, 3 to 7, distinct from the 0 to 2 shared by every name
        /// above.
        /// </summary>
        AddressBlock = 3,
        AttentionLine = 4,
        Retain = 5,
        JobTitleVisible = 6,
        First_Row = 7
    }
}
