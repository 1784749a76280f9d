// AUTO-GENERATED FILE - DO NOT EDIT
namespace ZalsaRen.InterAction.API.Common.Enumeration
{
    public enum TaskSortFields
    {
        Default = 0,
        DisplayName = 1,
        DueDate = 2,
        CompletionDate = 3,
        Status = 4,
        Type = 5,
        Priority = 6,
        AssignedTo = 7,
        ManagedBy = 8,
        AssociatedContacts = 9,
        ActionPlan = 10,
        Subject = DisplayName,
    }
}
