/*
 * Shows the placeholder by writing it into Text in grey and clearing it again on focus, so code
 * that reads Text must check ShowingPlaceholder first. ShowPlaceholderIfNeeded runs on load, when
 * Placeholder changes and on losing focus, and HidePlaceholder runs on gaining focus. Both share
 * ShowingPlaceholder and the saved textForeground.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;

namespace SoldeTo.Util
{
    /// <summary>
    /// A text box that shows Placeholder in grey while it is empty and unfocused. While the
    /// placeholder shows, Text holds the placeholder and ShowingPlaceholder is true.
    /// </summary>
    public class PlaceholderTextBox : TextBox
    {
        public static readonly DependencyProperty PlaceholderProperty = DependencyProperty.Register(nameof(Placeholder), typeof(string),
            typeof(PlaceholderTextBox), new PropertyMetadata(string.Empty, (d, e) => ((PlaceholderTextBox)d).ShowPlaceholderIfNeeded()));

        /// <summary>
        /// The foreground in use before greying, which HidePlaceholder puts back.
        /// </summary>
        private Brush textForeground;

        public string Placeholder { get => (string)GetValue(PlaceholderProperty); set => SetValue(PlaceholderProperty, value); }

        public bool ShowingPlaceholder { get; private set; }

        public PlaceholderTextBox()
        {
            Loaded += (s, e) => ShowPlaceholderIfNeeded();
        }

        public void ShowPlaceholderIfNeeded()
        {
            // Returning while the placeholder already shows keeps textForeground from being
            // overwritten with grey. It also means a changed Placeholder does not replace one
            // already shown.
            if (ShowingPlaceholder || IsKeyboardFocused || !string.IsNullOrEmpty(Text) || string.IsNullOrEmpty(Placeholder))
                return;
            textForeground = Foreground;
            ShowingPlaceholder = true;
            Foreground = Brushes.Gray;
            Text = Placeholder;
        }

        private void HidePlaceholder()
        {
            // Without this check, focusing a box that holds the user's own text would clear it.
            if (!ShowingPlaceholder)
                return;
            ShowingPlaceholder = false;
            Text = string.Empty;
            Foreground = textForeground;
        }

        protected override void OnGotKeyboardFocus(System.Windows.Input.KeyboardFocusChangedEventArgs e)
        {
            HidePlaceholder();
            base.OnGotKeyboardFocus(e);
        }

        protected override void OnLostKeyboardFocus(System.Windows.Input.KeyboardFocusChangedEventArgs e)
        {
            base.OnLostKeyboardFocus(e);
            ShowPlaceholderIfNeeded();
        }
    }
}
