// AUTO-GENERATED FILE - DO NOT EDIT
namespace ZalsaRen.InterAction.API.Common.Enumeration
{
    public enum NoteTypeIndicator
    {
        None = 0,
        RetrieveHasNotesIndicator = 1,
        RetrieveNotes = 2,
        AllNotes = 3,
        AllVisibility = 4,
        UserContact = 5,
    }
}
