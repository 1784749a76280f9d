// AUTO-GENERATED FILE - DO NOT EDIT
namespace ZalsaRen.InterAction.API.Common.Enumeration
{
    public enum PhoneSortFields
    {
        Default = 0,
        PhoneNumber = 1,
    }
}
