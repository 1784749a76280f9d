// AUTO-GENERATED FILE - DO NOT EDIT
namespace ZalsaRen.InterAction.API.Common.Enumeration
{
    public enum ElectronicAddressSortFields
    {
        Default = 0,
        AddressText = 1,
    }
}
