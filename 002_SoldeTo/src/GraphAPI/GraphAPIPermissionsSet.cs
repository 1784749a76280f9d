/*
 * Permission sets used with the Graph API; their values are 0, 1, 2 and 4.
 */
namespace SoldeTo.GraphAPI
{
    public enum GraphAPIPermissionsSet
    {
        None,
        Contacts,
        Task,
        Appointment = 4
    }
}
