/*
 * Plain data classes whose property names match, letter for letter, the JSON keys of the calendar
 * event and to-do task bodies that GraphAPIDiaryDateCreator posts. Json.NET writes these names as
 * they stand, so renaming a property changes the key that is sent. EventJSONBody and TaskJSONBody
 * share TaskItemBody for their text and DateTimeTimeZone for points in time, and an event can also
 * carry a PatternedReccurence made of a ReccurencePattern and a ReccurenceRange. Most properties
 * are nullable, so a serializer set to NullValueHandling.Ignore leaves unset fields out of the
 * payload.
 */
using System;
using System.Collections.Generic;

namespace SoldeTo.DiaryDate
{
    /// <summary>
    /// CreateAppointment fills only subject, isReminderOn, isAllDay, start, end and body; every
    /// other property here is a reference or nullable type, stays null and is dropped from the
    /// posted JSON.
    /// </summary>
    public class EventJSONBody
    {
        public bool? allowNewTimeProposals { get; set; }
        public TaskItemBody body { get; set; }
        public string bodyPreview { get; set; }
        public List<string> categories { get; set; }
        public string changeKey { get; set; }
        public string createdDateTime { get; set; }
        public DateTimeTimeZone end { get; set; }
        public bool? hasAttachments { get; set; }
        public bool? hideAttendees { get; set; }
        public string iCalUId { get; set; }
        public string id { get; set; }
        public string importance { get; set; }
        public bool? isAllDay { get; set; }
        public bool? isCancelled { get; set; }
        public bool? isDraft { get; set; }
        public bool? isOnlineMeeting { get; set; }
        public bool? isOrganizer { get; set; }
        public bool? isReminderOn { get; set; }
        public string lastModifiedDateTime { get; set; }
        public string onlineMeetingProvider { get; set; }
        public string onlineMeetingUrl { get; set; }
        public string originalEndTimeZone { get; set; }
        public string originalStart { get; set; }
        public string originalStartTimeZone { get; set; }
        public PatternedReccurence recurrence { get; set; }
        public int? reminderMinutesBeforeStart { get; set; }
        public bool? responseRequested { get; set; }
        public string sensitivity { get; set; }
        public string seriesMasterId { get; set; }
        public string showAs { get; set; }
        public DateTimeTimeZone start { get; set; }
        public string subject { get; set; }
        public string transactionId { get; set; }
        public string type { get; set; }
        public string webLink { get; set; }
    }

    /// <summary>
    /// CreateTask fills only title, isReminderOn, dueDateTime, startDateTime and body; the rest
    /// stay null and are omitted when serialized.
    /// </summary>
    public class TaskJSONBody
    {
        public string id { get; set; }
        public TaskItemBody body { get; set; }
        public List<string> categories { get; set; }
        public DateTimeTimeZone completedDateTime { get; set; }
        public DateTimeTimeZone dueDateTime { get; set; }
        public string importance { get; set; }
        public bool? isReminderOn { get; set; }
        public DateTimeTimeZone reminderDateTime { get; set; }
        public DateTimeTimeZone startDateTime { get; set; }
        public string status { get; set; }
        public string title { get; set; }
        public string createdDateTime { get; set; }
        public string lastModifiedDateTime { get; set; }
        public string bodyLastModifiedDateTime { get; set; }
    }

    /// <summary>
    /// Text body shared by events and tasks; the shown creators always send contentType "text" with
    /// plain line breaks in content.
    /// </summary>
    public class TaskItemBody
    {
        public string content { get; set; }
        public string contentType { get; set; }
    }

    public class DateTimeTimeZone
    {
        public DateTime dateTime {  get; set; }
        public string timeZone { get; set; }

        /// <summary>
        /// The only constructor, so every instance needs a date. The DateTime is kept as given,
        /// without conversion, and timeZone is set to the local machine's standard-time name, which
        /// is the name reported even while daylight saving time is in effect.
        /// </summary>
        public DateTimeTimeZone(DateTime date)
        {
            dateTime = date;
            timeZone = TimeZone.CurrentTimeZone.StandardName;
        }
    }

    public class PatternedReccurence
    {
        public ReccurencePattern pattern { get; set; }
        public ReccurenceRange range { get; set; }
    }

    public class ReccurencePattern
    {
        /// <summary>
        /// These ints are not nullable, so a serialized pattern always carries them, as 0 when
        /// unset; NullValueHandling.Ignore does not drop them.
        /// </summary>
        public int dayOfMonth { get; set; }
        public List<string> daysOfWeek { get; set; }
        public string firstDayOfWeek { get; set; }
        public string index { get; set; }
        public int interval { get; set; }
        public int month { get; set; }
        public string type { get; set; }
    }

    public class ReccurenceRange
    {
        /// <summary>
        /// endDate is a DateTime that defaults to DateTime.MinValue and is written as a full
        /// date-time, while startDate is a string the caller must format.
        /// </summary>
        public DateTime endDate { get; set; }
        public int numberOfOccurrences { get; set; }
        public string recurrenceTimeZone { get; set; }
        public string startDate { get; set; }
        public string type { get; set; }
    }
}
