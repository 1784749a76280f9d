/*
 * Abstract base of the diary-date creators: subclasses implement CreateTask and CreateAppointment
 * and share GetSubject for the item title.
 */
using SoldeTo.Common;
using SoldeTo.Common.DTOs;
using SoldeTo.Common.Language;
using SoldeTo.GraphAPI;
using Newtonsoft.Json;
using Outlook = Microsoft.Office.Interop.Outlook;
using RestSharp;
using System;
using System.Collections.Generic;
using System.Linq;

namespace SoldeTo.DiaryDate
{
    public abstract class IDiaryDateTaskAppointmentCreator
    {
        public abstract void CreateTask(PaneDTO letterDTO, DateTime? date);

        public abstract void CreateAppointment(PaneDTO letterDTO, DateTime? date);

        protected string GetSubject(PaneDTO letterDTO)
        {
            // Line breaks and vertical tabs become spaces so the title stays on one line; a null
            // ReLine stays null and is filtered out below.
            string an = letterDTO.ReLine?.Replace("\r\n", " ").Replace("\r", " ").Replace("\n", " ").Replace("\v", " ");

            string ourFileNumber = null;

            if (!string.IsNullOrWhiteSpace(letterDTO.FileNumber))
            {
                ourFileNumber = "Our File #: " + letterDTO.FileNumber;
            }

            // Blank parts are dropped before joining: re line "Sale" with file 12 gives "Sale, Our
            // File #: 12", and neither gives an empty string.
            return string.Join(", ", new List<string> { an, ourFileNumber }.Where(x => !string.IsNullOrWhiteSpace(x)));
        }
    }
}
