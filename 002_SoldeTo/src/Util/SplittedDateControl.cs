using System.Globalization;
using Microsoft.Office.Interop.Word;

namespace SoldeTo.Util
{
    /// <summary>
    /// A date shown over several date controls of one title, each showing a part of it (day, month
    /// or year) in its own display format.
    /// </summary>
    public static class SplittedDateControl
    {
        /// <summary>
        /// True when the control's display format leaves out the day, the month or the year.
        /// </summary>
        public static bool IsSplittedDateControl(ContentControl control) => Parts(control.DateDisplayFormat) != DateParts.All;

        internal static DateParts Parts(string format)
        {
            var parts = DateParts.None;
            format = (format ?? string.Empty).Replace("ddd", "");
            if (format.Contains("d")) parts |= DateParts.Day;
            if (format.Contains("M")) parts |= DateParts.Month;
            if (format.Contains("y")) parts |= DateParts.Year;
            return parts;
        }

        /// <summary>
        /// The date the control's text shows, read in its display format and locale; null when
        /// the text does not match.
        /// </summary>
        internal static System.DateTime? Read(ContentControl control)
        {
            string format = control.DateDisplayFormat;
            // A format of one letter would be taken as a standard format.
            if (format.Length == 1) format = "%" + format;
            return System.DateTime.TryParseExact(control.Range.Text?.Trim(), format, new CultureInfo((int)control.DateDisplayLocale), DateTimeStyles.None, out var date)
                ? date : (System.DateTime?)null;
        }
    }

    [System.Flags]
    internal enum DateParts { None = 0, Day = 1, Month = 2, Year = 4, All = 7 }
}
