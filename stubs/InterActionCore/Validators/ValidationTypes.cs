// Stands in for the core's validation and action types (ZalsaRen.InterAction.API.Core.Validators,
// ZalsaRen.InterAction.API.Core.Models, ZalsaRen.InterAction.API.Data.Enumeration) that 009's
// validators and translators pass to the core.
namespace ZalsaRen.InterAction.API.Core.Validators
{
    public enum RequiredIndicator
    {
        Optional = 0,
        Required = 1,
        True = Required
    }
}

namespace ZalsaRen.InterAction.API.Core.Models
{
    /// <summary>What a translated model is for; the spellings in use name two actions.</summary>
    public enum ActionType
    {
        Add = 1,
        Create = Add,
        Update = 2,
        UPDATE = Update,
        Edit = Update,
        Modify = Update
    }

    public enum DetailedActionType
    {
        None = 0,
        Add,
        AddContact,
        AddNewRelationship,
        DeleteAll,
        Update,
        UpdateContact,
        UpdateRelationship,
        UpsertContactFolderSpecificMailingAddress,
        User
    }

    public class ActionContext
    {
        public ActionType Action { get; set; }

        public DetailedActionType DetailedAction { get; set; }
    }
}

namespace ZalsaRen.InterAction.API.Data.Enumeration
{
    public enum ActiveIndicator
    {
        Inactive = 0,
        Active = 1
    }

    public enum ActivityTypeUserCreatableIndicator
    {
        NoCreateRights = 0,
        HasCreateRights = 1
    }
}
