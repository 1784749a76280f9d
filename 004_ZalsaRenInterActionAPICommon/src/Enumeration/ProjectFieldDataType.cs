// AUTO-GENERATED FILE - DO NOT EDIT
namespace ZalsaRen.InterAction.API.Common.Enumeration
{
    [System.Serializable]
    public enum ProjectFieldDataType
    {
        Integer = 0,
        Decimal = 1,
        Date = 2,
        Text = 3,
        List = 4,
        Boolean = 5,
        User = 7,
        UnitOfMeasure = 100,
        String = Text,
        UNIT_OF_MEASURE = UnitOfMeasure,
    }
}
