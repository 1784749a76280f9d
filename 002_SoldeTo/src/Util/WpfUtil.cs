using System.Windows.Media;

namespace SoldeTo.Util
{
    /// <summary>
    /// WPF helpers of the numbering previews and panes.
    /// </summary>
    public static class WpfUtil
    {
        /// <summary>
        /// A brush of a "#RRGGBB" colour; black for none (Word's automatic colour) or unreadable text.
        /// </summary>
        public static Brush GetColorFromHex(string hexColor)
        {
            try
            {
                return string.IsNullOrWhiteSpace(hexColor) ? Brushes.Black : new SolidColorBrush((Color)ColorConverter.ConvertFromString(hexColor));
            }
            catch (System.FormatException)
            {
                return Brushes.Black;
            }
        }

        /// <summary>
        /// The element as T, or null when it is of another type.
        /// </summary>
        public static T As<T>(this object element) where T : class
        {
            return element as T;
        }
    }
}
