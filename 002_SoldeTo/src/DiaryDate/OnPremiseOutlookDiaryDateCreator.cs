/*
 * Creates a follow-up item for a letter in Outlook through COM interop, either as an all-day
 * appointment or as a task. Both methods return without doing anything when no date is given.
 * Otherwise they take the subject from GetSubject and build a body from the letter date, the
 * optional file number and the contact names, then save the item.
 */
using SoldeTo.Common;
using SoldeTo.Common.Language;
using Microsoft.Office.Interop.Outlook;
using System;
using System.Collections.Generic;
using System.Linq;

namespace SoldeTo.DiaryDate
{
    public class OnPremiseOutlookDiaryDateCreator : IDiaryDateTaskAppointmentCreator
    {
        public override void CreateAppointment(Common.DTOs.PaneDTO letterDTO, DateTime? date)
        {
            if (date == null)
            {
                return;
            }
            // Creates the COM object from a fixed class id and casts it to the Outlook Application
            // interface. No item is created when the result is null.
            Application outlookApplication = (Application)Activator.CreateInstance(Type.GetTypeFromCLSID(new Guid("0006F03A-0000-0000-C000-000000000046")));
            if (outlookApplication != null)
            {
                AppointmentItem appointment = outlookApplication.CreateItem(OlItemType.olAppointmentItem);
                appointment.Subject = GetSubject(letterDTO);
                appointment.ReminderSet = true;
                appointment.AllDayEvent = true;
                appointment.Start = (DateTime)date;
                // End is one day after Start, so a date D gives a single all-day event running
                // from midnight on D to midnight on D+1.
                appointment.End = ((DateTime)date).AddDays(1);
                List<string> urls = BaseUtils.GetContactsNames(letterDTO);
                // Body lines are joined with CRLF. The file-number line is added only when
                // FileNumber has non-whitespace text, and the addressee line only when at least
                // one contact name exists.
                string body = LanguageManager.GetTranslation(Common.StringsSwitch.Common_DiaryDate_FollowLetter, "Follow-up on letter dated:") + " " + letterDTO.Date.ToLongDateString();
                if (!string.IsNullOrWhiteSpace(letterDTO.FileNumber))
                {
                    body = body + "\r\n" + LanguageManager.GetTranslation(Common.StringsSwitch.Common_DiaryDate_OFileNumber, "Our File Number:") + " " + letterDTO.FileNumber;
                }
                if (urls.Count > 0)
                {
                    body = body + "\r\n" + LanguageManager.GetTranslation(Common.StringsSwitch.Common_DiaryDate_AddressedTo, "Addressed to:") + " " + string.Join(", ", urls);
                }
                appointment.Body = body;
                appointment.Save();
            }
        }

        public override void CreateTask(Common.DTOs.PaneDTO letterDTO, DateTime? date)
        {
            if (date == null)
            {
                return;
            }
            Application outlookApplication = (Application)Activator.CreateInstance(Type.GetTypeFromCLSID(new Guid("0006F03A-0000-0000-C000-000000000046")));
            if (outlookApplication != null)
            {
                List<string> urls = BaseUtils.GetContactsNames(letterDTO);
                TaskItem task = outlookApplication.CreateItem(OlItemType.olTaskItem);
                task.Subject = GetSubject(letterDTO);
                task.ReminderSet = true;
                // Only StartDate is set on the task; no due date is assigned here.
                task.StartDate = (DateTime)date;
                // The same comma-separated names also appear in the body. With no contacts, this
                // is set to an empty string.
                task.ContactNames = string.Join(", ", urls);
                string body = LanguageManager.GetTranslation(Common.StringsSwitch.Common_DiaryDate_FollowLetter, "Follow-up on letter dated:") + " " + letterDTO.Date.ToLongDateString();
                if (!string.IsNullOrWhiteSpace(letterDTO.FileNumber))
                {
                    body = body + "\r\n" + LanguageManager.GetTranslation(Common.StringsSwitch.Common_DiaryDate_OFileNumber, "Our File Number:") + " " + letterDTO.FileNumber;
                }
                if (urls.Count > 0)
                {
                    body = body + "\r\n" + LanguageManager.GetTranslation(Common.StringsSwitch.Common_DiaryDate_AddressedTo, "Addressed to:") + " " + string.Join(", ", urls);
                }
                task.Body = body;
                task.Save();
            }
        }
    }
}
