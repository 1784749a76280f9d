using System;
using SoldeTo.Common;
using SoldeTo.Common.DTOs;
using SoldeTo.GraphAPI;
using Newtonsoft.Json;

namespace SoldeTo.DiaryDate
{
    /// <summary>
    /// Picks how follow-ups are created: through Graph only when it is enabled and the new mail
    /// client is in use, otherwise through the local client.
    /// </summary>
    public class DiaryDateOutlookManager
    {
        public static IDiaryDateTaskAppointmentCreator GetDiaryDateTaskAppointmentCreator()
        {
            if (GraphAPIAuthenticator.GraphAPIEnabled && GraphAPIAuthenticator.UsesNewOutlook)
            {
                return new GraphAPIDiaryDateCreator();
            }
            return new OnPremiseOutlookDiaryDateCreator();
        }

        /// <summary>
        /// What the letter pane's OK runs for the diary date (out of the pane, so it runs without
        /// WPF): the option chosen in its diary-date box and the date picked, with the creator the
        /// pane got from GetDiaryDateTaskAppointmentCreator.
        /// </summary>
        public static void CreateDiaryDate(IDiaryDateTaskAppointmentCreator diaryDateCreator, PaneDTO paneDTO, DiaryDateOptions? diaryDateOption, DateTime? diaryDate)
        {
            // Tasks and appointments are separate checks because the combined options create both.
            if (diaryDateOption == DiaryDateOptions.OnlyCreateOutlookTask || diaryDateOption == DiaryDateOptions.CreateOutlookTaskAndInsertInDoc || diaryDateOption == DiaryDateOptions.CreateOutlookTaskAndOutlookAppointmentAndInsertInDoc || diaryDateOption == DiaryDateOptions.CreateOutlookAppointmentAndOutlookTask)
            {
                diaryDateCreator.CreateTask(paneDTO, diaryDate);
            }
            if (diaryDateOption == DiaryDateOptions.OnlyCreateOutlookAppointment || diaryDateOption == DiaryDateOptions.CreateOutlookAppointmentAndInsertInDoc || diaryDateOption == DiaryDateOptions.CreateOutlookTaskAndOutlookAppointmentAndInsertInDoc || diaryDateOption == DiaryDateOptions.CreateOutlookAppointmentAndOutlookTask)
            {
                diaryDateCreator.CreateAppointment(paneDTO, diaryDate);
            }
        }
    }
}
