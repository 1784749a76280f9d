using System.Linq;
using System.Windows;
using SoldeTo.Common.General;

namespace SoldeTo.Common
{
    public static partial class BaseUtils
    {
        /// <summary>
        /// The text without the characters other than letters and digits at its start and end.
        /// </summary>
        public static string TrimNonAlphaNumeric(string text)
        {
            if (text == null)
                return null;
            int start = 0, end = text.Length;
            while (start < end && !char.IsLetterOrDigit(text[start]))
                start++;
            while (end > start && !char.IsLetterOrDigit(text[end - 1]))
                end--;
            return text.Substring(start, end - start);
        }

        /// <summary>
        /// The first element of type T named childName below parent, or null.
        /// </summary>
        public static T FindChild<T>(DependencyObject parent, string childName) where T : FrameworkElement
        {
            return DocumentUtils.Descendants<T>(parent).FirstOrDefault(x => x.Name == childName);
        }
    }
}
