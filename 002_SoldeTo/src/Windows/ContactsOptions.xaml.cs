/*
 * Lets the user choose which contact fields to use, stores the choices as JSON in the registry,
 * and shapes them by recipient type. The constructor loads the saved values through GetValues,
 * then overrides some of them and sets "disabled" flags according to the recipient type and caller
 * flags. The resulting view model becomes the DataContext. The overrides are only written back if
 * the user presses OK, which serializes the whole Values object through StoreValues.
 */
using SoldeTo.Common;
using Newtonsoft.Json;
using System.Windows;

namespace SoldeTo.Windows
{
    /// <summary>
    /// Binding source for the window: the editable values plus one flag per option telling the view
    /// whether that option is locked.
    /// </summary>
    public class ContactOptionsViewModel
    {
        public ContactsOptionsValues Values { get; set; }
        public bool ShowJobTitleDisabled { get; set; }
        public bool ShowJobTitleOnSameRowDisabled { get; set; }
        public bool ShowDepartmentDisabled { get; set; }
        public bool ShowPhoneDisabled { get; set; }
        public bool ShowFaxDisabled { get; set; }
        public bool ShowEmailDisabled { get; set; }
        public bool ShowCompanyNameDisabled { get; set; }
    }
    /// <summary>
    /// Interaction logic for ContactsOptions.xaml
    /// </summary>
    public partial class ContactsOptions : VelvirenWindow
    {
        private const string CONTACT_OPTIONS_VALUES = "ContactOptions";

        private ContactOptionsViewModel viewModel;

        public ContactsOptions(RecipientType recipientType, bool showPhoneDisabled, bool showFaxDisabled, bool showEmailDisabled, bool showCompanyNameDisabled)
        {
            InitializeComponent();

            viewModel = new ContactOptionsViewModel();
            // Only a Letter leaves job-title-on-same-row and department unlocked. A FaxCover locks
            // all three job title and department options, and an AddressLetter locks the same-row
            // and department options but not the job title itself.
            viewModel.ShowJobTitleOnSameRowDisabled = recipientType != RecipientType.Letter;
            viewModel.ShowJobTitleDisabled = recipientType == RecipientType.FaxCover;
            viewModel.ShowDepartmentDisabled = recipientType != RecipientType.Letter;

            viewModel.ShowPhoneDisabled = showPhoneDisabled;
            viewModel.ShowFaxDisabled = showFaxDisabled;
            viewModel.ShowEmailDisabled = showEmailDisabled;
            viewModel.ShowCompanyNameDisabled = showCompanyNameDisabled;

            // Values must be loaded before the overrides below, or they would be applied to
            // nothing and replaced afterwards.
            viewModel.Values = GetValues();

            //When type = Address Letter
            if (recipientType == RecipientType.AddressLetter)
            {
                // Locked here but forced on, so an AddressLetter always shows the job title on the
                // same row whatever was saved.
                viewModel.Values.JobTitleOnTheSameRow = true;
                viewModel.Values.UseDepartment = false;
            }
            //When type = Fax Cover
            else if (recipientType == RecipientType.FaxCover)
            {
                viewModel.Values.UseJobTitle = false;
                viewModel.Values.JobTitleOnTheSameRow = false;
                viewModel.Values.UseDepartment = false;
            }

            if (viewModel.ShowPhoneDisabled)
                viewModel.Values.UsePhone = false;

            if (viewModel.ShowFaxDisabled)
                viewModel.Values.UseFax = false;

            if (viewModel.ShowEmailDisabled)
                viewModel.Values.UseEmail = false;

            // Unlike phone, fax and email, which are forced off when locked, the company name is
            // forced on.
            if (viewModel.ShowCompanyNameDisabled)
                viewModel.Values.UseCompanyName = true;

            this.DataContext = viewModel;
        }

        /// <summary>
        /// Static so other code can read the saved choices without opening the window. A missing or
        /// blank registry string gives a fresh object with the property defaults (job title and
        /// company name on, the rest off).
        /// </summary>
        public static ContactsOptionsValues GetValues()
        {
            string jsonText = RegistryManager.GetStringRegistryValue(CONTACT_OPTIONS_VALUES);
            if (string.IsNullOrWhiteSpace(jsonText))
                return new ContactsOptionsValues();
            return JsonConvert.DeserializeObject<ContactsOptionsValues>(jsonText);
        }

        private void StoreValues(ContactsOptionsValues values)
        {
            string jsonText = JsonConvert.SerializeObject(values);
            RegistryManager.SaveToRegistry(CONTACT_OPTIONS_VALUES, jsonText);
        }

        private void OKBtn_Click(object sender, RoutedEventArgs e)
        {
            // Stores the values including any overrides applied for the recipient type, so they
            // become the saved defaults for the next time.
            StoreValues(viewModel.Values);
            this.Close();
        }

        private void CancelBtn_Click(object sender, RoutedEventArgs e)
        {
            this.Close();
        }
    }

    public class ContactsOptionsValues
    {
        public bool JobTitleOnTheSameRow { get; set; } = false;
        public bool UseDepartment { get; set; } = false;
        public bool UsePhone { get; set; } = false;
        public bool UseFax { get; set; } = false;
        public bool UseEmail { get; set; } = false;
        public bool UseJobTitle { get; set; } = true;
        public bool UseCompanyName { get; set; } = true;
    }
}
