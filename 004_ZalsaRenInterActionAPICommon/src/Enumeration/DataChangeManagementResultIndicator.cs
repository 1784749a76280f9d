// AUTO-GENERATED FILE - DO NOT EDIT
namespace ZalsaRen.InterAction.API.Common.Enumeration
{
    public enum DataChangeManagementResultIndicator
    {
        NoDataChangeManagementResult = 0,
        Accept = 100,
        Review = 101,
        Submit = 102,
        ApplyWarning = Accept,
        ReviewWarning = Review,
        SubmitWarning = Submit,
    }
}
