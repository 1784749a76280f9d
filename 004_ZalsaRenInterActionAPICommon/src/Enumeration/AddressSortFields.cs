// AUTO-GENERATED FILE - DO NOT EDIT
namespace ZalsaRen.InterAction.API.Common.Enumeration
{
    public enum AddressSortFields
    {
        Default = 0,
        FormattedAddress = 1,
    }
}
