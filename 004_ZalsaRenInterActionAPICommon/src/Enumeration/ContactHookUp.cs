// AUTO-GENERATED FILE - DO NOT EDIT
namespace ZalsaRen.InterAction.API.Common.Enumeration
{
    public enum ContactHookUp
    {
        Automatic = 1,
        Manual = 2,
        None = 0,
        OneToLoggedInUser = 3,
    }
}
