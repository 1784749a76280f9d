namespace SoldeTo.Common
{
    public enum DiaryDateOptions
    {
        /// <summary>
        /// Each combination has its own value; these are not bit flags.
        /// </summary>
        DocumentOnly = 0,
        TaskOnly = 1,
        DocumentAndTask = 2,
        AppointmentOnly = 3,
        DocumentAndAppointment = 4,
        DocumentTaskAndAppointment = 5,
        TaskAndAppointment = 6,
    }
}
