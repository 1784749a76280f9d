/*
 * Contact source kinds, where SharedContacts, CurrentDocumentAuthor and Default are aliases
 * sharing existing values.
 */
namespace SoldeTo.Common
{
    public enum ContactSourceType
    {
        CurrentAuthor,
        OtherAccounts,
        Personal,
        Shared,
        SharedContacts = Shared,
        CurrentDocumentAuthor = CurrentAuthor,
        Default = CurrentAuthor
    }
}
