// AUTO-GENERATED FILE - DO NOT EDIT
namespace ZalsaRen.InterAction.API.Common.Enumeration.Data
{
    [System.Serializable]
    public enum AppointmentLinkStateIndicator
    {
        NotSynchronizing = 0,
        Synchronizing = 1,
        FullyLinked = 2,
        Synchronized = 3,
    }
}
