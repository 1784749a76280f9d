// AUTO-GENERATED FILE - DO NOT EDIT
namespace ZalsaRen.InterAction.API.Common.Enumeration.Data
{
    [System.Serializable]
    public enum ActivityTypeLinkIndicator
    {
        CannotBeLinkedToAnAppointment = 0,
        IsLinkableToAnAppointment = 1,
    }
}
