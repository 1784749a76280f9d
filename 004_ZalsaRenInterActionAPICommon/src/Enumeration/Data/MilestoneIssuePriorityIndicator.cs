// AUTO-GENERATED FILE - DO NOT EDIT
namespace ZalsaRen.InterAction.API.Common.Enumeration.Data
{
    [System.Serializable]
    public enum MilestoneIssuePriorityIndicator
    {
        Unknown = 0,
        Low = 1,
        Moderate = 2,
        High = 3,
    }
}
