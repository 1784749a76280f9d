using System;

namespace ZalsaRen.InterAction.API.Common
{
    /// <summary>
    /// Turns stored extra field values into display strings; the yes and no texts come from
    /// TrueStringValue and FalseStringValue, which stay null with the default constructor.
    /// </summary>
    public class AdditionalFieldDisplayValueCalculator
    {
        public AdditionalFieldDisplayValueCalculator()
        {
        }

        public AdditionalFieldDisplayValueCalculator(string trueStringValue, string falseStringValue)
        {
            TrueStringValue = trueStringValue;
            FalseStringValue = falseStringValue;
        }

        public string TrueStringValue { get; set; }

        public string FalseStringValue { get; set; }

        /// <summary>
        /// Only 0 maps to FalseStringValue; every other value, including -1 and 1, maps to
        /// TrueStringValue.
        /// </summary>
        public string GetShortBooleanDisplayValue(short value)
        {
            // short represents a tri-state bool, 0 == false, -1 == true, 1 == undefined.
            // Currently only 0 == FalseStringValue is used
            // -1 == TrueStringValue is plausible for future implementation.

            var result = value.ToString();
            if (result == "0")
            {
                return FalseStringValue;
            }
            return TrueStringValue;
        }

        public string GetBooleanDisplayValue(bool value)
        {
            var result = value;
            if (result == true)
            {
                return TrueStringValue;
            }
            return FalseStringValue;
        }

        public string GetDateTimeDisplayValue(DateTime value)
        {
            // A fixed format that drops the time; the date separators still come from the current
            // culture's settings.
            return value.ToString("yyyy-MM-dd");
        }

        public string GetDecimalDisplayValue(double value)
        {
            // Invariant culture keeps a dot as the decimal separator, for example 1234.5 gives
            // "1234.5" whatever the user's locale.
            return value.ToString(System.Globalization.CultureInfo.InvariantCulture);
        }

        public string GetIntegerDisplayValue(int value)
        {
            return value.ToString();
        }

        // List item values are stored in Af2Value
        public string GetListItemDisplayValue(string value)
        {
            // Value for the current item is stored in AF2Value
            return value;
        }

        public string GetStringDisplayValue(string value)
        {
            // value is stored in the Af2Value
            return value;
        }

        public class UserItemValue
        {
            public UserItemValue(string firstName, string lastName, string middleName)
            {
                FirstName = firstName;
                LastName = lastName;
                MiddleName = middleName;
            }

            public string FirstName { get; set; }

            public string LastName { get; set; }

            public string MiddleName { get; set; }
        }

        // User values are stored as a 	set of items, NULL indicates empty column in the seq1 store.
        // We need the contents of seq1, afvalue2, and afvalue3
        // Current documentation of firstName_lastName_middleName
        public string GetUserDisplayValue(UserItemValue value)
        {
            // Based on the stored parts do a best guess at what we have to display
            string retVal = String.Empty;
            // This value is always replaced by one of the branches below.
            retVal = value.LastName;

            // Each name part counts only if non-null; empty strings still count as present.
            if (value.FirstName != null && value.LastName != null && value.MiddleName != null)
            {
                // For example Smith, John and Q give "Smith, John Q".
                retVal = String.Format("{0}, {1} {2}", value.LastName, value.FirstName, value.MiddleName);
            }
            else if (value.FirstName != null && value.LastName != null && value.MiddleName == null)
            {
                retVal = String.Format("{0}, {1}", value.LastName, value.FirstName);
            }
            else if (value.FirstName == null && value.LastName != null && value.MiddleName == null)
            {
                retVal = String.Format("{0}", value.LastName);
            }
            else
            {
                retVal = String.Empty;
            }
            return retVal;
        }
    }
}
