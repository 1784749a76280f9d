using SoldeTo.Common;
using SoldeTo.TaskPaneControls;
using SoldeTo.TaskPaneControls.WordDa;
using Microsoft.Office.Interop.Word;
using Microsoft.Office.Tools;
using RestSharp;
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.MemoryMappedFiles;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Forms;
using System.Windows.Forms.Integration;
using System.Windows.Interop;
using System.Windows.Media;
using SoldeTo.Common.General;
using WLX = LordeTro.RemoteConnector;
using WLXv2 = LordeTro.RemoteConnectorV2;
using Window = Microsoft.Office.Interop.Word.Window;
using static SoldeTo.Common.BaseUtils;

namespace SoldeTo.Util
{
    internal static partial class CustomTaskPaneUtil
    {
        /// <summary>
        /// Registry key for the taskpane width
        /// </summary>
        public const string TASKPANE_WIDTH_SETTING = "TaskpaneWidth";

        /// <summary>
        /// Margin for the taskpane and the content put inside
        /// </summary>
        public const int TaskpaneMargins = 16;

        /// <summary>
        /// Max allowable margins of the taskpane;
        /// </summary>
        public const int TaskpaneMarginsMax = 20;

        /// <summary>
        /// Min allowable margins of the taskpane;
        /// </summary>
        public const int TaskpaneMarginsMin = 12;

        /// <summary>
        /// Default width; this is what was set in the template for their main taskpane controls
        /// </summary>
        public const int DefaultWidth = 375;

        /// <summary>
        /// Null until read from the registry or set; holds the unscaled width.
        /// </summary>
        private static int? taskpaneWidth;

        /// <summary>
        /// Fetch from memory or registry if not found in memory
        /// </summary>
        public static int TaskPaneWidth
        {
            get
            {
                // A missing registry value is not cached, so the registry is read again on every
                // get until a value exists. DefaultWidth is returned but never stored.
                if(taskpaneWidth == null)
                {
                    var val = RegistryManager.GetIntRegistryValue(TASKPANE_WIDTH_SETTING);
                    if (val != null)
                    {
                        taskpaneWidth = val.Value;
                    }
                }

                if (taskpaneWidth == null)
                {
                    return DefaultWidth;
                }

                return taskpaneWidth.Value;
            }
            set
            {
                // Every assignment writes the registry, not only changes.
                taskpaneWidth = value;
                RegistryManager.SaveToRegistry(TASKPANE_WIDTH_SETTING, value);
            }
        }

        /// <summary>
        /// The stored width is multiplied by the Windows scaling factor and truncated. For example,
        /// 375 at 1.5 gives 562.
        /// </summary>
        public static int TaskpaneWidthToApply => (int)(TaskPaneWidth * ThisAddIn.GetWindowsScaling());

        /// <summary>
        /// Only save to the registry if the value  changed caused by manually dragging it and not being set and resized
        /// </summary>
        /// <param name="e">SizeChangedEventArgs</param>
        public static void SaveTaskpaneWidthIfNeeded(SizeChangedEventArgs e)
        {
            if (e.WidthChanged)
            {
                /* 
                 * width won't be exactly 375 (minus margins) whenever you have a taskpane open,
                 * close your document, and when you open a new doc, so if it's been changed, we keep it
                 */
                if (e.NewSize.Width > TaskPaneWidth - TaskpaneMarginsMin || e.NewSize.Width < TaskPaneWidth - TaskpaneMarginsMax)
                {
                    // Adding the margin turns the content width back into a pane width.
                    TaskPaneWidth = (int)e.NewSize.Width + TaskpaneMargins;
                }
            }
        }

        public static CustomTaskPane CreateCustomTaskPane(string taskPaneTitle, System.Windows.Controls.UserControl content)
        {
            CustomTaskPaneCollection col = Globals.ThisAddIn.CustomTaskPanes;

            bool existing = false;
            CustomTaskPane existingTaskPane = null;

            List<CustomTaskPane> toRemove = new List<CustomTaskPane>();
            // A pane is reused only if it is visible, belongs to the active document's window and
            // hosts the same control type. A hidden pane of that type does not match, and a new
            // one is added beside it.
            foreach (CustomTaskPane tp in col)
            {
                try
                {
                    if (tp.Visible)
                    {
                        if ((tp.Window as Window)?.Document == ThisAddIn.Instance.Application.ActiveWindow.Document)
                        {
                            // Matching is by the runtime type of the hosted WPF control, so one
                            // pane per control type per document.
                            if ((tp.Control as WordDaTaskPaneContainer)?.MainElementHost?.Child?.GetType() == content.GetType())
                            {
                                existing = true;
                                existingTaskPane = tp;
                            }
                        }
                    }
                }
                catch (COMException)
                {
                    //this just means that the taskpane doesn't have a parent window anymore,
                    //but it's still on the list and belongs on the previous document
                    //remove it first before adding another one later
                    toRemove.Add(tp);
                }
            }

            // Stale panes are removed after the loop, so the collection is not changed while it is
            // being enumerated.
            foreach (CustomTaskPane tp in toRemove)
            {
                col.Remove(tp);
            }

            // When an existing pane is returned, the content passed in is not attached to
            // anything.
            if (!existing)
            {
                var container = new WordDaTaskPaneContainer();

                container.MainElementHost.Child = content;
                container.MainElementHost.Dock = System.Windows.Forms.DockStyle.Fill;

                CustomTaskPane maintaskpane = col.Add(
                    container,
                    taskPaneTitle);

                // Behaviors are attached only to new panes. A reused pane already had them
                // attached when it was created.
                AttachBehaviorsToComboBoxes(content);

                return maintaskpane;
            }

            return existingTaskPane;
        }

        /// <summary>
        /// Retrieves a visible Word DA taskpane of the specified UserControl
        /// </summary>
        /// <param name="type">type of UserControl</param>
        /// <returns>returns a visible custom taskpane that has the specified control; otherwise it returns null</returns>
        public static CustomTaskPane GetExistingTaskpane(Type type)
        {
            CustomTaskPaneCollection col = Globals.ThisAddIn.CustomTaskPanes;

            foreach (CustomTaskPane tp in col)
            {
                try
                {
                    if (tp.Visible)
                    {
                        if ((tp.Window as Window)?.Document == ThisAddIn.Instance.Application.ActiveWindow.Document)
                        {
                            if ((tp.Control as WordDaTaskPaneContainer)?.MainElementHost?.Child?.GetType() == type)
                            {
                                return tp;
                            }
                        }
                    }
                }
                catch (COMException)
                {
                    //this just means that the taskpane doesn't have a parent window anymore,
                    //but it's still on the list and belongs on the previous document
                }
            }

            return null;
        }

        public static void RefreshExistingTaskPane()
        {
            // The LX-TEMPLATE-TYPE document property alone picks the pane to refresh. If it is
            // missing or unparsable, nothing is refreshed. A numeric string also parses through
            // Enum.TryParse.
            var templateTypeStr = DocumentPropertyUtil.ReadProperty("LX-TEMPLATE-TYPE");

            if (Enum.TryParse(templateTypeStr, out TemplateType templateType))
            {
                var taskPaneType = GetTaskPaneTypeAfterTemplateType(templateType);

                if (taskPaneType != null)
                {
                    var taskPane = GetExistingTaskpane(taskPaneType);

                    // Only a visible pane on the active document is refreshed. Hidden panes are
                    // left as they are.
                    if (taskPane != null)
                    {
                        if (taskPane.Control is WordDaTaskPaneContainer customTaskPaneControl)
                        {
                            if (customTaskPaneControl.MainElementHost.Child is IRefreshData userControl)
                            {
                                HideUnusedFields(userControl, null, false, false);
                                userControl.UpdateCustomFields();
                                userControl.OrderFields();
                            }
                        }
                    }
                }
            }

        }

        /// <summary>
        /// Normal and Other share DataFillUserControl. Any other value returns null, and callers
        /// then skip the refresh.
        /// </summary>
        public static Type GetTaskPaneTypeAfterTemplateType(TemplateType templateType)
        {
            switch (templateType)
            {
                case TemplateType.Letter:
                    return typeof(TemplateLetterUserControl);
                case TemplateType.Memo:
                    return typeof(TemplateMemoUserControl);
                case TemplateType.Envelope:
                    return typeof(TemplateEnvelopeUserControl);
                case TemplateType.Fax:
                    return typeof(TemplateFaxUserControl);
                case TemplateType.Label:
                    return typeof(TemplateLabelUserControl);
                case TemplateType.Normal:
                case TemplateType.Other:
                    return typeof(DataFillUserControl);
                default:
                    return null;
            }
        }

        /// <summary>
        /// Closes the Word DA taskpanes linked to the given document; other taskpanes may be present when a template
        /// insertion is triggered from MCM taskpane (SOL-3412)- use this method to only close Word DA taskpane
        /// </summary>
        /// <param name="document">document instance that's linked with the Word DA taskpanes</param>
        public static void CloseTaskpanesOfDocument(Document document)
        {
            CustomTaskPaneCollection col = Globals.ThisAddIn.CustomTaskPanes;

            List<CustomTaskPane> toRemove = new List<CustomTaskPane>();
            foreach (CustomTaskPane tp in col)
            {
                //try and catch for when the user has no visible ward da taskpane; you'll get a COM Exception
                try
                {
                    // Panes are linked to a document through their window. Any pane whose window
                    // access throws is removed too, even if it belonged to another document.
                    if ((tp.Window as Window)?.Document == document)
                    {
                        toRemove.Add(tp);
                    }
                }
                catch (COMException)
                {
                    toRemove.Add(tp);
                }
            }

            foreach (CustomTaskPane tp in toRemove)
            {
                col.Remove(tp);
            }
        }

        /// <summary>
        /// No harm is done if the selection doesn't exist
        /// </summary>
        /// <param name="taskpane"></param>
        public static void TryRestoreSelection(IRefreshData taskpane)
        {
            try
            {
                // A null Selection makes no call, and any exception from Select is swallowed.
                taskpane.Selection?.Select();
            }
            catch { }
        }

        /// <summary>
        /// Makes some fields conditionally visible in the taskpane (if enabled in setting)
        /// Called whenever updating fields
        /// </summary>
        /// <param name="userControl"></param>
        private static bool ShowInformAuthorsField(System.Windows.Controls.ContentControl userControl)
        {
            // All conditions must hold: both named elements found, and the inner control uses
            // inform authors. Otherwise nothing changes and false is returned. This method never
            // hides the field.
            if (userControl.FindName("AuthorField") is FrameworkElement authorField && userControl.FindName("MainContentControl") is System.Windows.Controls.ContentControl mainContent &&
                mainContent?.Content is DataFillInnerUserControl fields && fields.UsesInformAuthors)
            {
                authorField.Visibility = Visibility.Visible;

                if (userControl is IRefreshData refreshedData)
                {
                    refreshedData.HasAuthorRepeatBlock = true;
                }

                return true;
            }

            return false;
        }

        /// <summary>
        /// Returns a dictionary mapping a field name into a List of the Content Control names that this field controls
        /// i.e. Address(es) is repeated for both the To and From blocks within a letter; Attention is also its own item
        /// Address(es) refers to the address block in a letter and memo, fax, envelope, etc. Recipient(s) refers to the same block as Address(es)
        /// </summary>
        /// <returns>Dictionary of Field Name and main content control should be repeatedly executed</returns>
        public static Dictionary<string, List<string>> GetFieldContentControls()
        {
            // A new dictionary is built on each call, so callers can change it freely. Some
            // control names sit under several fields. For example, "Direct Fax" is under
            // AuthorField, OfficeLocationField and IncludeAuthorFaxField, and "Enclosure" is under
            // two fields. One document control can therefore be driven by more than one field.
            return new Dictionary<string, List<string>>
            {
                { "AuthorField", new List<string> { "Author's Initials", "Full Name" , "Degrees" , "Credentials" , "Certifications" , "Direct Telephone" , "Direct Fax" , "Email" , "Title" , "Law Society Number Label" , "Lawyer ID" , "Author Employee ID" , "Mobile Phone", "User1", "User2", "User3" } },
                { "AssistantField", new List<string> { "Assistant's Initials", "Assistant Title" , "Assistant Name" , "Assistant Degrees", "Assistant Credentials" , "Assistant Certifications" , "Assistant Phone" , "Assistant Email" , "Assistant Employee ID" } },
                { "DateField", new List<string> { "Date" } },
                { "SalutationField", new List<string> { "Salutation" } },
                { "CCField", new List<string> { "Courtesy Copy" } },
                { "BCCField", new List<string> { "Blind Copy" } },
                { "DeliveryField", new List<string> { "Delivery" }},
                { "HandlingField", new List<string> { "Handling" }},
                { "AttentionField", new List<string> { "Attention", "Address(es)", "Recipient(s)", "Recipient(s) (names only)" }},
                { "ReLineField", new List<string> { "Re Line" }},
                { "diaryDateStackPanel", new List<string>() { "Diary Date" } },
                { "ClosingField", new List<string> { "Closing" } },
                { "EnclosuresField", new List<string> { "Enclosure" }},
                { "EnclosureNoField", new List<string> { "Enclosure" }},
                { "IncludePerField", new List<string> { "Include Per" } },
                { "InitialsField", new List<string> { "Author's Initials" } },
                { "NoOfPagesField", new List<string> { "No. of Pages" } },
                { "CityField", new List<string> { "To (City)" } },
                { "EmailField", new List<string> { "To (Email)" } },
                { "CountryField", new List<string> { "To (Country)" } },
                { "PhoneNumberField", new List<string> { "To (Phone Number)" } },
                { "FaxNumberField", new List<string> { "To (Fax Number)" } },
                { "FirmField", new List<string> { "To (Company)" } },
                { "ToField", new List<string> { "To", "To (Full Name)", "Recipient(s) (names only)" } },
                { "RecipientsField", new List<string> { "Recipient", "Recipient(s)", "Address(es)", "To (Full Name)", "Recipient(s) (names only)" } },
                { "FileNumberField", new List<string> { "Our File Number", "File Number" } },
                { "ClientFileNumberField", new List<string> { "Their File Number", "Client File Number" } },
                { "IncludeFirmNameField", new List<string> { "Company Name", "Company Name Rich Text" } },
                { "IncludeAssistantBlockCheckbox", new List<string> { "Assistant Block" } },
                { "OfficeLocationField", new List<string> { "Company Address" , "Company Address (Graphic)", "Company City", "Company Province", "Company Postal Code", "Company Country", "Company Phone" , "Company Fax" , "Direct Telephone" , "Direct Fax" , "Email" , "Mobile Phone" , "Assistant Phone" , "Assistant Email" } },
                { "Company", new List<string> { "Company Name", "Company Name Rich Text", "Company Logo", "Company Description", "Company Website" } },
                { "IncludeJobTitleField", new List<string> { "Title", "JobTitle" } },
                { "IncludeAuthorFaxField", new List<string> { "Direct Fax" } },
            };
        }
        
        /// <summary>
        /// Automatically populates the document if the taskpane has the AutoPopulateTemplate property set
        /// </summary>
        /// <param name="taskpane">IRefreshData that controls the taskpane, needs to inherit IRefreshData to access OKHandler</param>
        public static void AutoPopulateIfNeeded(IRefreshData taskpane)
        {
            if (ThisAddIn.Instance.Application.ActiveDocument != null && taskpane != null)
            {
                var property = DocumentPropertyUtil.ReadProperty("AutoPopulateTemplate");

                // The check trims and ignores case, so " TRUE " also triggers OKHandler. A missing
                // property or any other value leaves the document untouched.
                if (property != null && property.Trim().ToLower() == "true")
                {
                    taskpane.OKHandler();
                }
            }
        }

        /// <summary>
        /// Attach behaviors to all combo boxes to allow changing values in the taskpane with the mouse wheel
        /// because by default, WPF combo boxes don't allow this
        /// </summary>
        /// <param name="content">parent UserControl that should have combo boxes that need behavior</param>
        public static void AttachBehaviorsToComboBoxes(System.Windows.Controls.UserControl content)
        {
            if (content != null)
            {
                // Each call adds a new behavior instance to every combo box found. Calling this
                // twice on the same content attaches two behaviors to each box.
                var comboBoxes = FindChildren<System.Windows.Controls.ComboBox>(content);
                foreach (var comboBox in comboBoxes)
                {
                    var behavior = new SoldeTo.Behaviors.TaskpaneComboBoxBehavior();
                    Microsoft.Xaml.Behaviors.Interaction.GetBehaviors(comboBox).Add(behavior);
                }
            }
        }

        /// <summary>
        /// The template content-control titles each standard pane field fills.
        /// </summary>
        private static readonly Dictionary<string, string[]> FieldControlTitles = new Dictionary<string, string[]>
        {
            { "Date", new[] { "Date" } },
            { "Recipients", new[] { "Recipient(s)", "Address(es)", "To", "Custom Recipient Block" } },
            { "To", new[] { "To" } },
            { "Firm", new[] { "To (Company)" } },
            { "FaxNumber", new[] { "To (Fax Number)" } },
            { "PhoneNumber", new[] { "To (Phone Number)" } },
            { "Salutation", new[] { "Salutation" } },
            { "CC", new[] { "Courtesy Copy" } },
            { "BCC", new[] { "Blind Copy" } },
            { "FileNumber", new[] { "Our File Number", "File Number" } },
            { "ClientFileNumber", new[] { "Their File Number", "Client File Number" } },
            { "NoOfPages", new[] { "No. of Pages" } },
            { "Delivery", new[] { "Delivery" } },
            { "Handling", new[] { "Handling" } },
            { "Attention", new[] { "Attention" } },
            { "OfficeLocation", new[] { "Office Location" } },
            { "ReLine", new[] { "Re Line" } },
            { "Closing", new[] { "Closing" } },
            { "Enclosures", new[] { "Enclosure" } },
        };

        /// <summary>
        /// Shows a pane's standard field (its "...Field" panel) only when the template (the given
        /// document, else the active one) has a content control it fills; fields that fill no
        /// control (author, options) stay as they are.
        /// </summary>
        public static void HideUnusedFields(object pane, Document document, bool forMultiPrint, bool forRepeatBlock)
        {
            if (!(pane is FrameworkElement element))
            {
                return;
            }
            document = document ?? ThisAddIn.Instance.Application.ActiveDocument;
            var titles = new HashSet<string>(DocumentUtils.GetAllContentControls(document, "LX-TEMPLATE").Select(cc => cc.Title).Where(t => t != null));
            foreach (var field in FieldControlTitles)
            {
                if (element.FindName(field.Key + "Field") is UIElement panel)
                {
                    panel.Visibility = field.Value.Any(titles.Contains) ? Visibility.Visible : Visibility.Collapsed;
                }
            }
        }

        /// <summary>
        /// Every element of type T below the parent in the visual tree.
        /// </summary>
        public static IEnumerable<T> FindChildren<T>(DependencyObject parent) where T : DependencyObject
        {
            for (int i = 0; i < VisualTreeHelper.GetChildrenCount(parent); i++)
            {
                DependencyObject child = VisualTreeHelper.GetChild(parent, i);
                if (child is T match)
                {
                    yield return match;
                }
                foreach (T below in FindChildren<T>(child))
                {
                    yield return below;
                }
            }
        }
    }
}
