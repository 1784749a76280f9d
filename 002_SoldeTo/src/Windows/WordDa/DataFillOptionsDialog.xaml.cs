/*
 * Shows three on/off data fill options as checkboxes, stored together as bit flags in a single
 * registry integer. The constructor must run InitializeComponent before ApplySettings, because
 * ApplySettings writes to the checkbox controls; LoadSettings fills the properties in between. OK
 * packs the checkbox states back into one integer and saves it; Cancel closes without saving.
 */
using System.Windows;
using System.Windows.Controls;
using Word = Microsoft.Office.Interop.Word;

namespace SoldeTo.Windows.WordDa
{
    /// <summary>
    /// Interaction logic for DataFillOptionsDialog.xaml
    /// </summary>
    public partial class DataFillOptionsDialog : VelvirenWindow
    {
        private const string DATA_FILL_OPTIONS_KEY = "DataFillOptions";
        /// <summary>
        /// Each flag has its own bit, so the stored value ranges from 0 to 7; for example, prompt
        /// plus square brackets is 1 + 4 = 5.
        /// </summary>
        private const int PROMPT_BIT = 0x1;
        private const int CHEVRON_BIT = 0x2;
        private const int SQUARE_BRACKETS_BIT = 0x4;

        
        /// <summary>
        /// These properties are set only while loading; OK reads the checkboxes, so the properties
        /// do not follow later edits in the dialog.
        /// </summary>
        public bool UsePrompt
        {
            get;
            set;
        }
        
        public bool UseChevrons
        {
            get;
            set;
        }
        
        public bool UseSquareBrackets
        {
            get;
            set;
        }

        public DataFillOptionsDialog()
        {
            InitializeComponent();
            LoadSettings();
            ApplySettings();
        }

        private void ApplySettings()
        {
            Prompt.IsChecked = UsePrompt;
            Chevron.IsChecked = UseChevrons;
            SquareBrackets.IsChecked = UseSquareBrackets;
        }

        private void LoadSettings()
        {
            int? value = RegistryManager.GetIntRegistryValue(DATA_FILL_OPTIONS_KEY);
            // With no stored value, every option defaults to on.
            if (value != null)
            {
                UsePrompt = (value & PROMPT_BIT) > 0;
                UseChevrons = (value & CHEVRON_BIT) > 0;
                UseSquareBrackets = (value & SQUARE_BRACKETS_BIT) > 0;
            }
            else
            {
                UsePrompt = true;
                UseChevrons = true;
                UseSquareBrackets = true;
            }
        }

        private void OK_Click(object sender, RoutedEventArgs e)
        {
            // Each distinct bit is added at most once, so the sum equals a bitwise OR; an
            // unchecked or indeterminate checkbox counts as off.
            int value = 0;
            if (Prompt.IsChecked == true)
                value += PROMPT_BIT;
            if (Chevron.IsChecked == true)
                value += CHEVRON_BIT;
            if (SquareBrackets.IsChecked == true)
                value += SQUARE_BRACKETS_BIT;
            RegistryManager.SaveToRegistry(DATA_FILL_OPTIONS_KEY, value);

            this.Close();
        }

        private void Cancel_Click(object sender, RoutedEventArgs e)
        {
            this.Close();
        }
    }
}
