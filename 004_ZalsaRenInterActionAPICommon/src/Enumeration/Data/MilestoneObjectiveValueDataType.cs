// AUTO-GENERATED FILE - DO NOT EDIT
namespace ZalsaRen.InterAction.API.Common.Enumeration.Data
{
    [System.Serializable]
    public enum MilestoneObjectiveValueDataType
    {
        String = 0,
        Integer = 1,
        Decimal = 2,
        Date = 3,
    }
}
