/*
 * A confirmation dialog whose buttons come from a MessageBoxButton value. Each button sets Result
 * and closes the window. Result is preset to what closing without a button should mean, so callers
 * can always read it.
 */
using System.Windows;
using System.Windows.Controls;

namespace SoldeTo.Windows
{
    /// <summary>
    /// A question with the buttons of the given MessageBoxButton set. Result holds the button
    /// clicked; closing the window otherwise gives Cancel where there is one, else No, else OK.
    /// </summary>
    public partial class VelvirenConfirmationWindow : VelvirenWindow
    {
        public MessageBoxResult Result { get; private set; }

        public VelvirenConfirmationWindow(string message, string title, MessageBoxButton buttons)
        {
            InitializeComponent();
            MessageText.Text = message;
            Title = title;
            // The default branch covers YesNoCancel and any other value, giving Yes, No and
            // Cancel.
            switch (buttons)
            {
                case MessageBoxButton.OK:
                    AddButton("OK", MessageBoxResult.OK);
                    break;
                case MessageBoxButton.OKCancel:
                    AddButton("OK", MessageBoxResult.OK);
                    AddButton("Cancel", MessageBoxResult.Cancel);
                    break;
                case MessageBoxButton.YesNo:
                    AddButton("Yes", MessageBoxResult.Yes);
                    AddButton("No", MessageBoxResult.No);
                    break;
                default:
                    AddButton("Yes", MessageBoxResult.Yes);
                    AddButton("No", MessageBoxResult.No);
                    AddButton("Cancel", MessageBoxResult.Cancel);
                    break;
            }
            // Closing without clicking gives OK for OK, No for YesNo, and Cancel for every other
            // set, since each of those has a Cancel button.
            Result = buttons == MessageBoxButton.OK ? MessageBoxResult.OK : buttons == MessageBoxButton.YesNo ? MessageBoxResult.No : MessageBoxResult.Cancel;
        }

        private void AddButton(string text, MessageBoxResult result)
        {
            // The first button added is the default, so Enter gives OK or Yes; the left margin
            // spaces each button from the one before it.
            var button = new Button { Content = text, Width = 75, Margin = new Thickness(5, 0, 0, 0), IsDefault = ButtonPanel.Children.Count == 0 };
            button.Click += (s, e) =>
            {
                Result = result;
                Close();
            };
            ButtonPanel.Children.Add(button);
        }
    }
}
