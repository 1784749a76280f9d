// AUTO-GENERATED FILE - DO NOT EDIT
namespace ZalsaRen.InterAction.API.Common.Enumeration.Data
{
    [System.Serializable]
    public enum MilestoneIssueSeverityIndicator
    {
        Unknown = 0,
        Minor = 1,
        Moderate = 2,
        Serious = 3,
        Severe = 4,
    }
}
