using System;
using System.Collections.Generic;
using Microsoft.Office.Interop.Word;

namespace SoldeTo.Util
{
    /// <summary>
    /// The pieces of split dates found so far, by control title.
    /// </summary>
    public class SplittedDateControlCollection
    {
        private readonly Dictionary<string, List<ContentControl>> pieces = new Dictionary<string, List<ContentControl>>();

        public void AddSplittedDateControl(ContentControl control)
        {
            if (!pieces.TryGetValue(control.Title, out var list))
                pieces[control.Title] = list = new List<ContentControl>();
            list.Add(control);
        }

        /// <summary>
        /// True once the pieces of the control's title show the day, the month and the year.
        /// </summary>
        public bool IsSplittedDateControlComplete(ContentControl control)
        {
            var parts = DateParts.None;
            if (pieces.TryGetValue(control.Title, out var list))
                foreach (var piece in list)
                    parts |= SplittedDateControl.Parts(piece.DateDisplayFormat);
            return parts == DateParts.All;
        }

        /// <summary>
        /// The date the pieces of the title show together; null when a piece is missing or
        /// does not read as its part.
        /// </summary>
        public DateTime? GetCompleteDate(string title)
        {
            if (!pieces.TryGetValue(title, out var list))
                return null;
            int day = 0, month = 0, year = 0;
            foreach (var piece in list)
            {
                var date = SplittedDateControl.Read(piece);
                if (date == null)
                    return null;
                var parts = SplittedDateControl.Parts(piece.DateDisplayFormat);
                if (parts.HasFlag(DateParts.Day)) day = date.Value.Day;
                if (parts.HasFlag(DateParts.Month)) month = date.Value.Month;
                if (parts.HasFlag(DateParts.Year)) year = date.Value.Year;
            }
            if (day == 0 || month == 0 || year == 0 || day > DateTime.DaysInMonth(year, month))
                return null;
            return new DateTime(year, month, day);
        }
    }
}
