// AUTO-GENERATED FILE - DO NOT EDIT
namespace ZalsaRen.InterAction.API.Common.Enumeration
{
    public enum UpdateActionIndicator
    {
        DoNothing = 0,
        Add = 1,
        Update = 2,
        Delete = 3,
        NONE = DoNothing,
        None = DoNothing,
        NoAction = DoNothing,
        NoChange = DoNothing,
        Noop = DoNothing,
        Clean = DoNothing,
        Unspecified = DoNothing,
        DEFAULT = DoNothing,
        NotApplicable = DoNothing,
        Insert = Add,
        Create = Add,
        Added = Add,
        AddChange = Add,
        Linking = Add,
        UpdateImplicitInsert = Add,
        UPDATE = Update,
        Modify = Update,
        Change = Update,
        Changes = Update,
        Updated = Update,
        UpdateExisting = Update,
        Saving = Update,
        DeleteChange = Delete,
        Deleting = Delete,
        Remove = Delete,
    }
}
