// AUTO-GENERATED FILE - DO NOT EDIT
namespace ZalsaRen.InterAction.API.Common.Enumeration
{
    public enum SearchAttributeTypeIndicator
    {
        StringType = 0,
        IntegerType = 1,
        DateType = 2,
        DateTimeType = 3,
        BoolType = 4,
        DoubleType = 5,
        DomainId = 6,
        EnumType = 7,
        FieldType = 8,
        StringWithSoundsLikeType = 9,
    }
}
