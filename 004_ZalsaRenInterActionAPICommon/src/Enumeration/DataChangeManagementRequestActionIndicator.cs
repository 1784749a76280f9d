// AUTO-GENERATED FILE - DO NOT EDIT
namespace ZalsaRen.InterAction.API.Common.Enumeration
{
    public enum DataChangeManagementRequestActionIndicator
    {
        Accept = 0,
        Review = 1,
        Submit = 2,
    }
}
