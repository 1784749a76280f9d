// AUTO-GENERATED FILE - DO NOT EDIT
namespace ZalsaRen.InterAction.API.Common.Enumeration
{
    public enum AddFirmContactChoice
    {
        DoNotAddFirmContact = 0,
        AddFirmContact = 1,
    }
}
