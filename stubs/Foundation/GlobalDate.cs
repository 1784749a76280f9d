// Stand-in for the foundation library's GlobalDate and GlobalDateTime (Interface.Foundation.Common):
// culture-independent date and date-time values whose text form travels between client and server.
using System;
using System.Globalization;

namespace Interface.Foundation.Common
{
    public class GlobalDate
    {
        /// <summary>Format of a date on the wire.</summary>
        public const string FormatString = "yyyy-MM-dd";

        public GlobalDate(DateTime date)
        {
            DateTime = DateTime.SpecifyKind(date.Date, DateTimeKind.Unspecified);
        }

        public DateTime DateTime { get; private set; }

        public static GlobalDate Parse(string text)
        {
            GlobalDate date;
            if (!TryParse(text, out date))
            {
                throw new FormatException("Not a valid date: '" + text + "'");
            }
            return date;
        }

        public static bool TryParse(string text, out GlobalDate date)
        {
            DateTime value;
            date = GlobalDateTime.TryParseText(text, FormatString, out value) ? new GlobalDate(value) : null;
            return date != null;
        }

        public override string ToString()
        {
            return DateTime.ToString(FormatString, CultureInfo.InvariantCulture);
        }
    }

    public class GlobalDateTime
    {
        /// <summary>Format of a date-time on the wire.</summary>
        public const string FormatString = "yyyy-MM-ddTHH:mm:ss.fffffff";

        public GlobalDateTime(DateTime dateTime)
        {
            DateTime = dateTime;
        }

        public DateTime DateTime { get; private set; }

        public static GlobalDateTime CreateUnspecifiedDateTime(DateTime dateTime)
        {
            return new GlobalDateTime(DateTime.SpecifyKind(dateTime, DateTimeKind.Unspecified));
        }

        public static GlobalDateTime Parse(string text)
        {
            GlobalDateTime dateTime;
            if (!TryParse(text, out dateTime))
            {
                throw new FormatException("Not a valid date-time: '" + text + "'");
            }
            return dateTime;
        }

        public static bool TryParse(string text, out GlobalDateTime dateTime)
        {
            DateTime value;
            dateTime = TryParseText(text, FormatString, out value) ? new GlobalDateTime(value) : null;
            return dateTime != null;
        }

        internal static bool TryParseText(string text, string format, out DateTime value)
        {
            value = DateTime.MinValue;
            if (string.IsNullOrEmpty(text))
            {
                return false;
            }
            return DateTime.TryParseExact(text, format, CultureInfo.InvariantCulture, DateTimeStyles.None, out value)
                || DateTime.TryParse(text, CultureInfo.InvariantCulture, DateTimeStyles.None, out value);
        }

        public override string ToString()
        {
            return DateTime.ToString(FormatString, CultureInfo.InvariantCulture);
        }
    }
}
