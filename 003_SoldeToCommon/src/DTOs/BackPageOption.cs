/*
 * Four back-page choices valued 0 to 3, each with a longer alias holding the same value.
 */
namespace SoldeTo.Common.DTOs
{
    public enum BackPageOption
    {
        Append,
        SeparateDoc,
        Ask,
        NeverInsert,
        AppendResumeOnNewPage = Append,
        InsertOnSeperateDocument = SeparateDoc,
        AlwaysAskMeFirst = Ask,
        DontInsert = NeverInsert
    }
}
