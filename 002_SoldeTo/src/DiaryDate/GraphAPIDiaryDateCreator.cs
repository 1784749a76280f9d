/*
 * Creates a letter's follow-up item through the Graph API: an all-day calendar event or a to-do
 * task, titled by GetSubject and described by localized text naming the letter date, file number
 * and contacts. Each call first fetches a fresh access token into the shared accessToken field,
 * then builds the JSON body, serializes it with null properties left out and posts it. When no
 * token is obtained or the date is null, nothing is sent and the method simply returns.
 */
using SoldeTo.Common;
using SoldeTo.Common.DTOs;
using SoldeTo.Common.Language;
using SoldeTo.GraphAPI;
using Newtonsoft.Json;
using RestSharp;
using System;
using System.Collections.Generic;
using System.Linq;

namespace SoldeTo.DiaryDate
{
    public class GraphAPIDiaryDateCreator : IDiaryDateTaskAppointmentCreator
    {
        /// <summary>
        /// Overwritten at the start of each Create call, so it holds only the token of the most
        /// recent request.
        /// </summary>
        private string accessToken;

        public override void CreateAppointment(PaneDTO letterDTO, DateTime? date)
        {
            accessToken = new GraphAPIAuthenticator().GetAccessToken();

            if (!string.IsNullOrWhiteSpace(accessToken) && date != null)
            {
                EventJSONBody json = new EventJSONBody();
                json.subject = GetSubject(letterDTO);
                json.isReminderOn = true;
                // All-day event spanning the chosen day: for day D, start is D and end is D plus
                // one day, keeping whatever time part the picked value carries.
                json.isAllDay = true;
                json.start = new DateTimeTimeZone((DateTime)date);
                json.end = new DateTimeTimeZone(((DateTime)date).AddDays(1));

                List<string> contacts = BaseUtils.GetContactsNames(letterDTO);
                // Content lines are joined with "\r\n": the letter-date line always, the
                // file-number line only when FileNumber is not blank, and the contacts line only
                // when names were found. For example, contacts A and B give "Addressed to: A, B".
                string content = LanguageManager.GetTranslation(LanguageConstants.FollowUpOnLetter, "Follow-up on letter dated:")
                    + " " + letterDTO.Date.ToLongDateString();

                if (!string.IsNullOrWhiteSpace(letterDTO.FileNumber))
                {
                    content += "\r\n" + LanguageManager.GetTranslation(LanguageConstants.OurFileNumber, "Our File Number:") + " " + letterDTO.FileNumber;
                }

                if (contacts.Count > 0)
                {
                    content += "\r\n" + LanguageManager.GetTranslation(LanguageConstants.AddressedTo, "Addressed to:") + " " + string.Join(", ", contacts);
                }

                json.body = new TaskItemBody()
                {
                    content = content,
                    contentType = "text"
                };

                // The event goes to /me/events; the reply is not used.
                GraphAPIAuthenticator.CallAPIMethod<TaskJSONBody>("/me/events", accessToken, Method.Post, JsonConvert.SerializeObject(json, new JsonSerializerSettings
                {
                    NullValueHandling = NullValueHandling.Ignore,
                }));
            }
        }

        /// <summary>
        /// Unlike CreateAppointment, a blank subject is replaced by a placeholder, and both the due
        /// and the start date are set to the picked date.
        /// </summary>
        public override void CreateTask(PaneDTO letterDTO, DateTime? date)
        {
            accessToken = new GraphAPIAuthenticator().GetAccessToken();

            if (!string.IsNullOrWhiteSpace(accessToken) && date != null)
            {                
                TaskJSONBody json = new TaskJSONBody();
                List<string> contacts = BaseUtils.GetContactsNames(letterDTO);

                string subject = GetSubject(letterDTO);

                // GetSubject returns an empty string when both the re line and the file number are
                // blank. A task then gets the placeholder title, whereas an event is sent with the
                // empty subject as it is.
                if (string.IsNullOrWhiteSpace(subject))
                {
                    subject = "(No subject)";
                }

                json.title = subject;
                json.isReminderOn = true;
                json.dueDateTime = new DateTimeTimeZone((DateTime)date);
                json.startDateTime = new DateTimeTimeZone((DateTime)date);

                string content = LanguageManager.GetTranslation(LanguageConstants.FollowUpOnLetter, "Follow-up on letter dated:")
                    + " " + letterDTO.Date.ToLongDateString();

                if (!string.IsNullOrWhiteSpace(letterDTO.FileNumber))
                {
                    content += "\r\n" + LanguageManager.GetTranslation(LanguageConstants.OurFileNumber, "Our File Number:") + " " + letterDTO.FileNumber;
                }

                if (contacts.Count > 0)
                {
                    content += "\r\n" + LanguageManager.GetTranslation(LanguageConstants.AddressedTo, "Addressed to:") + " " + string.Join(", ", contacts);
                }

                json.body = new TaskItemBody()
                {
                    content = content,
                    contentType = "text"
                };

                // Posted to the to-do list addressed as Tasks under the signed-in user.
                GraphAPIAuthenticator.CallAPIMethod<TaskJSONBody>("/me/todo/lists/Tasks/tasks", accessToken, Method.Post, JsonConvert.SerializeObject(json, new JsonSerializerSettings
                {
                    NullValueHandling = NullValueHandling.Ignore,
                }));
            }
        }        
    }
}
