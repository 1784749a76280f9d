// AUTO-GENERATED FILE - DO NOT EDIT
namespace ZalsaRen.InterAction.API.Common.Enumeration.Data
{
    [System.Serializable]
    public enum ApplicationDefaultDataType
    {
        Text = 0,
        Integer = 1,
        Date = 2,
        Boolean = 3,
        Id = 4,
        DualId = 5,
        GroupId = 6,
        TextList = 7,
        DomainId = Id,
        Library = 8,
    }
}
