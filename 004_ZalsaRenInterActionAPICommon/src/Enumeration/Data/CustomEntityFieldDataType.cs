// AUTO-GENERATED FILE - DO NOT EDIT
namespace ZalsaRen.InterAction.API.Common.Enumeration.Data
{
    [System.Serializable]
    public enum CustomEntityFieldDataType
    {
        Unknown = -1,
        Identifier = 0,
        Integer = 1,
        Date = 2,
        String = 3,
        Text = 4,
        Boolean = 5,
        Decimal = 6,
        Currency = 7,
        FirmContactAuxIdentifier = 8,
        FirmContactSourceIdentifier = 9,
        Binary = 10,
        ProjectIdentifier = 11,
        UserIdentifier = 12,
        DateTime = Date,
        ShortString = String,
        Unspecified = Unknown,
        Address = 13,
        Contact = 14,
        Email = 15,
        ExternalAddress = 16,
        File = 17,
        Float = 18,
    }
}
