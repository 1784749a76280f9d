/*
 * A WPF task pane control for building Word templates. On construction it fills its pickers with
 * matter fields, entity roles, entity fields, custom field groups, switches and email recipient
 * kinds; roles and groups come from data source tables. Each insert button builds a field name
 * from the current picks, an optional switch suffix and, for yes/no fields, a
 * `<\Boolean:false|true>` suffix. It then wraps the Word selection in a tagged rich text content
 * control carrying that name. The recipient button instead adds a numbered bookmark and shows a
 * confirmation that a timer hides after three seconds.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Input;
using System.Windows.Threading;
using SoldeTo.Common.Language;
using SoldeTo.DataSource;
using SoldeTo.Util;
using Word = Microsoft.Office.Interop.Word;

namespace SoldeTo.TaskPaneControls
{
    /// <summary>
    /// Interaction logic for MatterMasterTemplateDesigner.xaml
    /// </summary>
    public partial class MatterMasterTemplateDesigner : UserControl
    {
        /// <summary>
        /// Holds the most recently started confirmation timer. The elapsed handler clears it only
        /// when it still points at the timer that fired, so a newer timer from a second click keeps
        /// its reference.
        /// </summary>
        System.Timers.Timer messageTimer;
        /// <summary>
        /// Names that get true/false text boxes. They are matched exactly against the selected item
        /// of both the matter field list and the entity field list.
        /// </summary>
        private List<string> booleanFields = new List<string>() { "ClientIsCompany", "IsMinor", "IsCompany" };
        public MatterMasterTemplateDesigner()
        {
            // Must run before the populate calls, because they assign to controls that
            // InitializeComponent creates.
            InitializeComponent();
            PopulateMMFields();
            PopulateRoles();
            PopulateEntityFields();
            PopulateGroups();
            PopulateSwitches();
            PopulateERB();
        }

        private void PopulateERB()
        {
            // The key, not the display text, is appended to the bookmark base name in
            // InsertERB_Click. This gives "MM_ERB_", "MM_ERB_CC_" or "MM_ERB_BCC_" before the
            // number.
            List<KeyValuePair<string, string>> erbs = new List<KeyValuePair<string, string>>()
            {
                new KeyValuePair<string, string>("", LanguageManager.GetTranslation(126,"Recipients")),
                new KeyValuePair<string, string>("_CC", LanguageManager.GetTranslation(128,"CC")),
                new KeyValuePair<string, string>("_BCC", LanguageManager.GetTranslation(129,"BCC")),
            };

            ERBs.ItemsSource = erbs;
            ERBs.DisplayMemberPath = "Value";
            ERBs.SelectedValuePath = "Key";
            ERBs.SelectedIndex = 0;
        }
        private void PopulateSwitches()
        {
            // The key is appended verbatim after the field name by every insert button. "None"
            // maps to an empty string, so nothing is appended.
            List<KeyValuePair<string, string>> switches = new List<KeyValuePair<string, string>>()
            {
                new KeyValuePair<string, string>("", LanguageManager.GetTranslation(350,"None")),
                new KeyValuePair<string, string>("<\\DelIfEmpty>", "<\\DelIfEmpty>"),
                new KeyValuePair<string, string>("<\\DelLineIfNoValue>", "<\\DelLineIfNoValue>"),
            };

            Swithces.ItemsSource = switches;
            Swithces.SelectedValuePath = "Key";
            Swithces.DisplayMemberPath = "Value";
            Swithces.SelectedIndex = 0;
        }

        private void PopulateGroups()
        {
            // The "1 = 1" filter returns every row. Columns are read by position, code first and
            // description second.
            var groups = DataSourceManager.GetData("GroupCodes", "1 = 1", "GC_GroupCode, GC_Description");
            List<KeyValuePair<string, string>> groupList = new List<KeyValuePair<string, string>>();
            // "*" is a sentinel that CustomFieldsGroups_SelectionChanged recognises to load custom
            // fields without a group filter.
            groupList.Add(new KeyValuePair<string, string>("*", LanguageManager.GetTranslation(745, "All Groups")));
            foreach (DataRow group in groups.Rows)
            {
                groupList.Add(new KeyValuePair<string, string>(group.ItemArray[0]?.ToString(), group.ItemArray[1]?.ToString()));
            }

            CustomFieldsGroups.ItemsSource = groupList;
            CustomFieldsGroups.SelectedValuePath = "Key";
            CustomFieldsGroups.DisplayMemberPath = "Value";
            CustomFieldsGroups.SelectedIndex = 0;
        }

        private void PopulateEntityFields()
        {
            // There is no SelectedValuePath here, so SelectedValue is the field name string
            // itself. InsertEntityField_Click prefixes it with "@", the role code and "_".
            var fields = new List<string>
                {
                    "Role",
                    "FullName",
                    "Title",
                    "FirstName",
                    "MiddleName",
                    "LastName",
                    "Suffix",
                    "Alias",
                    "Salutation",
                    "JobTitle",
                    "Company",
                    "IsCompany",
                    "Division",
                    "Phone",
                    "DirectPhone",
                    "Fax",
                    "DirectFax",
                    "MobilePhone",
                    "HomePhone",
                    "Email",
                    "StreetAddress",
                    "City",
                    "Prov",
                    "Postal",
                    "Country",
                    "FullAddress",
                    "LawSocietyNumber",
                    "ReLine",
                    "Notes",
                    "User1",
                    "User2",
                    "User3",
                    "User4",
                    "User5",
                    "Ref1",
                    "Ref2",
                    "PartyNumber",
                    "IsMinor",
                    "LawyerName",
                    "LawyerLSN",
                    "LawyerFirm",
                    "LawyerPhone",
                    "LawyerFax",
                    "LawyerFullAddress",
                    "LawyerClientsAll",
                    "FileNo",
                    "RepForNames"
                };
            EntityFields.ItemsSource = fields;
            EntityFields.SelectedIndex = 0;
        }

        private void PopulateRoles()
        {
            var roles = DataSourceManager.GetData("EntityRoles", "1 = 1", "ER_Code, ER_Description");
            List<KeyValuePair<string, string>> rolesList = new List<KeyValuePair<string, string>>();
            // Unlike the group sentinel, "*" is not special-cased later: it goes straight into the
            // field name, e.g. "@*_FullName".
            rolesList.Add(new KeyValuePair<string, string>("*", LanguageManager.GetTranslation(744, "All Roles")));
            foreach (DataRow role in roles.Rows)
            {
                rolesList.Add(new KeyValuePair<string, string>(role.ItemArray[0]?.ToString(), role.ItemArray[1]?.ToString()));
            }

        
            Role.ItemsSource = rolesList;
            Role.SelectedValuePath = "Key";
            Role.DisplayMemberPath = "Value";
            Role.SelectedIndex = 0;
        }

        private void PopulateMMFields()
        {
            // Names are inserted as typed, so they must match what the template filling code
            // expects.
            var fields = new List<string>
                {
                    "FileNo",
                    "MatterName",
                    "ReLine",
                    "DateOpened",
                    "Client_Name",
                    "Client_FileNo",
                    "ClientIsCompany",
                    "ClientNamesAll",
                    "Party1",
                    "Party2",
                    "Party3",
                    "Party4",
                    "Party5",
                    "Party6",
                    "Party7",
                    "Party8",
                    "Party9",
                    "MatterLawyerName",
                    "MatterLawyerPhone",
                    "MatterLawyerEmail",
                    "MatterLawyerFax",
                    "MatterLawyerLsn",
                    "ShortStyleOfCause",
                    "LongStyleOfCause",
                    "CourtFileNumber",
                    "CourtName",
                    "ActForParty",
                    "ActForNames",
                    "ActForPartyAndNames",
                    "PlaceCommenced",
                };
            MatterMasterFields.ItemsSource = fields;
            MatterMasterFields.SelectedIndex = 0;
        }

        private void CustomFieldsGroups_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            var selectedValue = CustomFieldsGroups.SelectedValue as string;
            DataTable fields = null;
            // With "*" all definitions are loaded. Otherwise definitions are joined to
            // GroupCodeXref on GX_FD_Key = FD_Key and filtered by the group key, which is passed
            // as the @value parameter rather than concatenated.
            if (selectedValue == "*")
            {
                fields = DataSourceManager.GetData("CustomFieldDefs", "1 = 1",
                    "FD_FieldName, FD_Description");
            }
            else
            {
                fields = DataSourceManager.GetData("CustomFieldDefs", "GX_GC_Key = @value",
                    "FD_FieldName, FD_Description", "GroupCodeXref", "GX_FD_Key = FD_Key", null, null, null, null, null, null, new Dictionary<string, string>() { { "value", selectedValue } });
            }
            List<KeyValuePair<string, string>> fieldsList = new List<KeyValuePair<string, string>>();
            // Becomes true on the first row. An empty result disables the insert button, so a
            // field cannot be inserted from an empty list.
            bool hasData = false;
            foreach (DataRow row in fields.Rows)
            {
                fieldsList.Add(new KeyValuePair<string, string>(row.ItemArray[0]?.ToString(), row.ItemArray[1]?.ToString()));
                hasData = true;
            }

            CustomFields.ItemsSource = fieldsList;
            CustomFields.SelectedIndex = 0;
            
            InsertCustomField.IsEnabled = hasData;
        }

        private void InsertCustomField_Click(object sender, RoutedEventArgs e)
        {
            // Example: field "FileNo" with switch "<\DelIfEmpty>" gives "FileNo<\DelIfEmpty>".
            // With "None" the name is unchanged.
            var fieldName = (CustomFields.SelectedValue as string) + Swithces.SelectedValue?.ToString();
            InsertContentControl(fieldName);
        }

        private void InsertContentControl(string title)
        {
            // The control is added at the user's current selection.
            Word.Range range = Globals.ThisAddIn.Application.Selection.Range;

            try
            {
                var ccAdd = range.ContentControls.Add(Word.WdContentControlType.wdContentControlRichText);
                // The same name is used as the title and as the placeholder text, so an empty
                // control shows which field it stands for. The tag marks it as a matter master
                // control.
                ccAdd.Title = title;
           
                ccAdd.SetPlaceholderText(null, null, title);
                ccAdd.Tag = MatterMasterPaneUtils.MATTER_MASTER_TAG;
            }
            catch (NotImplementedException)
            {
                // When adding a content control throws NotImplementedException, the error helper
                // receives an unstarted task that repeats this same insertion with the same title.
                DocumentUtil.ShowCompatibilityModeError(new Task(() =>
                {
                    InsertContentControl(title);
                }));
                return;
            }
        }

        private void MatterMasterFields_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // The panel text boxes are cleared on each boolean pick, so values typed for an
            // earlier field do not carry over. ShowPlaceholderIfNeeded is called after each clear.
            if(booleanFields.Contains(MatterMasterFields.SelectedItem as string))
            {
                this.MatterMasterBoolean.Visibility= Visibility.Visible;
                this.MatterMasterFalse.Text = "";
                this.MatterMasterFalse.ShowPlaceholderIfNeeded();
                this.MatterMasterTrue.Text = "";
                this.MatterMasterTrue.ShowPlaceholderIfNeeded();
            }
            else
            {
                // Collapsing the panel matters beyond looks: the insert handlers use its
                // visibility to decide whether to add the boolean suffix.
                this.MatterMasterBoolean.Visibility = Visibility.Collapsed;
            }
        }

        private void EntityFields_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (booleanFields.Contains(EntityFields.SelectedItem as string))
            {
                this.EntityBoolean.Visibility = Visibility.Visible;
                this.EntityTrue.Text = "";
                this.EntityTrue.ShowPlaceholderIfNeeded();
                this.EntityFalse.Text = "";
                this.EntityFalse.ShowPlaceholderIfNeeded();
            }
            else
            {
                this.EntityBoolean.Visibility = Visibility.Collapsed;
            }
        }

        private void InsertMatterMasterField_Click(object sender, RoutedEventArgs e)
        {
            var fieldName = (MatterMasterFields.SelectedValue as string) + Swithces.SelectedValue?.ToString();
            // Panel visibility stands in for "the selected field is boolean", which keeps this
            // check in step with MatterMasterFields_SelectionChanged.
            if(this.MatterMasterBoolean.Visibility== Visibility.Visible)
            {
                // The false text comes first, then "|", then the true text, each passed through
                // EscapeBooleanSwitch. The switch suffix precedes this. Example: ClientIsCompany,
                // no switch, false "No", true "Yes" gives "ClientIsCompany<\Boolean:No|Yes>" if
                // escaping leaves those words unchanged.
                var back = $"<\\Boolean:{MatterMasterPaneUtils.EscapeBooleanSwitch(this.MatterMasterFalse.Text)}|{MatterMasterPaneUtils.EscapeBooleanSwitch(this.MatterMasterTrue.Text)}>";
                fieldName += back;
            }

            InsertContentControl(fieldName);
        }

        private void InsertEntityField_Click(object sender, RoutedEventArgs e)
        {
            var roleCode = Role.SelectedValue?.ToString();
            // Example: role code "CL", field "Email", switch "<\DelLineIfNoValue>" gives
            // "@CL_Email<\DelLineIfNoValue>".
            var fieldName = "@" + roleCode + "_" + EntityFields.SelectedValue?.ToString() + Swithces.SelectedValue?.ToString();
            if (this.EntityBoolean.Visibility == Visibility.Visible)
            {
                var back = $"<\\Boolean:{MatterMasterPaneUtils.EscapeBooleanSwitch(this.EntityFalse.Text)}|{MatterMasterPaneUtils.EscapeBooleanSwitch(this.EntityTrue.Text)}>";
                fieldName += back;
            }

            InsertContentControl(fieldName);
        }

        private void InsertERB_Click(object sender, RoutedEventArgs e)
        {
            // The base name ends with "_" so the sequence number follows directly, e.g.
            // "MM_ERB_CC_0".
            string bookmarkName = "MM_ERB" + ERBs.SelectedValue?.ToString() + "_";
            Word.Document doc = ThisAddIn.Instance.Application.ActiveDocument;
            var exists = true;
            var bookmarkNumber = 0;
            // Probes suffixes 0, 1, 2 and so on until one is free. If "MM_ERB_0" and "MM_ERB_1"
            // exist, the new bookmark is "MM_ERB_2".
            while (exists)
            {
                exists = doc.Bookmarks.Exists(bookmarkName + bookmarkNumber);
                if (exists)
                {
                    bookmarkNumber++;
                }
            }

            // Bookmarks.Add takes its range by ref as object, hence the object-typed local.
            object range = doc.Application.Selection.Range;
            _ = doc.Bookmarks.Add(bookmarkName + bookmarkNumber, ref range);

            BookmarkInserted.Visibility = Visibility.Visible;
            // Each click creates a new timer without stopping the previous one. Every timer stops
            // and disposes itself in its own elapsed handler.
            messageTimer = new System.Timers.Timer();
            messageTimer.Elapsed += MessageTimer_Elapsed;
            // Interval is in milliseconds, so the confirmation stays for three seconds.
            messageTimer.Interval = 3000;
            messageTimer.Enabled = true;
            messageTimer.Start();
        }

        private void MessageTimer_Elapsed(object sender, System.Timers.ElapsedEventArgs e)
        {
            // System.Timers.Timer raises Elapsed off the UI thread, so the visibility change is
            // marshalled through the dispatcher.
            this.Dispatcher.Invoke(() =>
            {
                BookmarkInserted.Visibility = Visibility.Collapsed;
            }, DispatcherPriority.Normal);
            // The sender is used rather than the field, because the field may already refer to a
            // newer timer.
            var timer = sender as System.Timers.Timer;
            timer?.Stop();
            timer?.Dispose();
            if (messageTimer == timer)
            {
                messageTimer = null;
            }
        }
    }
}
