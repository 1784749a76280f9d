// AUTO-GENERATED FILE - DO NOT EDIT
namespace ZalsaRen.InterAction.API.Common.Enumeration
{
    public enum MilestoneSortFields
    {
        Default = 0,
        Name = 1,
        DueDate = 2,
        CompletionDate = 3,
        StartDate = 4,
        TargetValue = 5,
    }
}
