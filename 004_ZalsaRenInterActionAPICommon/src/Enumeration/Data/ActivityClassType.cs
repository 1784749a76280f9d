// AUTO-GENERATED FILE - DO NOT EDIT
namespace ZalsaRen.InterAction.API.Common.Enumeration.Data
{
    [System.Serializable]
    public enum ActivityClassType
    {
        Activity = 0,
        Appointment = 1,
        Document = 2,
        Email = 3,
        PendingChange = 4,
    }
}
