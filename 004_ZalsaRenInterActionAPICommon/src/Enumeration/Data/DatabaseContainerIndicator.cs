// AUTO-GENERATED FILE - DO NOT EDIT
namespace ZalsaRen.InterAction.API.Common.Enumeration.Data
{
    [System.Serializable]
    public enum DatabaseContainerIndicator
    {
        Table = 0,
        Column = 1,
        Child = 2,
    }
}
