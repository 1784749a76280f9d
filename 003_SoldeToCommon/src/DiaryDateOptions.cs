/*
 * Seven combinations of inserting into the document and creating a task or appointment, numbered 0
 * to 6.
 */
namespace SoldeTo.Common
{
    public enum DiaryDateOptions
    {
        DocumentOnly = 0,
        TaskOnly = 1,
        DocumentAndTask = 2,
        AppointmentOnly = 3,
        DocumentAndAppointment = 4,
        DocumentTaskAndAppointment = 5,
        TaskAndAppointment = 6,
        /// <summary>
        /// Two alias sets follow; every alias equals one of the seven values, so a switch can list
        /// only one name per value, and ToString may return any of the names sharing that value.
        /// </summary>
        OnlyInsertInDoc = DocumentOnly,
        OnlyCreateOutlookTask = TaskOnly,
        OnlyCreateOutlookAppointment = AppointmentOnly,
        CreateOutlookTaskAndInsertInDoc = DocumentAndTask,
        CreateOutlookAppointmentAndInsertInDoc = DocumentAndAppointment,
        CreateOutlookTaskAndOutlookAppointmentAndInsertInDoc = DocumentTaskAndAppointment,
        CreateOutlookAppointmentAndOutlookTask = TaskAndAppointment,
        Memo = DocumentOnly,
        CreateTask = TaskOnly,
        CreateAppointment = AppointmentOnly,
        MemoWithTask = DocumentAndTask,
        MemoWithAppointment = DocumentAndAppointment,
        MemoWithTaskAndAppointment = DocumentTaskAndAppointment,
        CreateTaskAndAppointment = TaskAndAppointment
    }
}
