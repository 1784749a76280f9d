/*
 * Builds a WPF task-pane panel from the fillable spots it finds in a Word document, and writes the
 * user's answers back into that document. The fillable spots are tagged content controls, dropdown
 * controls, runs in the Prompt style, text between chevrons or square brackets, and conditional
 * question codes. The constructor lifts protection and runs the scanners, which also fill the
 * promptRanges and specialCharacterRanges dictionaries that the insert methods reuse. It then
 * prunes ranges that coincide with content controls, restores earlier answers from a JSON document
 * property and binds a DataFillViewModel. On load, the generated input panels are moved into one
 * panel and sorted by document position. OnUpdateButtonClick saves the answers to that property
 * and then works in two clicks: conditional codes first while questions show, then the plain
 * fields, followed by matter and lawyer placeholders.
 */
using SoldeTo.Common.General;
using SoldeTo.Common.Language;
using SoldeTo.Common.Models;
using SoldeTo.Common.Models.ViewModels;
using SoldeTo.VSTOAuthor;
using SoldeTo.Util;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using SoldeTo.Common;
using SoldeTo.MultiLanguage;
using SoldeTo.DataSource;
using SoldeTo.Windows;
using SoldeTo.Windows.Inform;
using SoldeTo.Common.DTOs;
using System.Text.RegularExpressions;
using Microsoft.Office.Interop.Word;
using System.Globalization;
using ContentControl = Microsoft.Office.Interop.Word.ContentControl;

namespace SoldeTo.TaskPaneControls.WordDa
{
    /// <summary>
    /// Interaction logic for DataFillInnerUserControl.xaml
    /// </summary>
    public partial class DataFillInnerUserControl : UserControl
    {
        /// <summary>
        /// Key under which the selected entities are stored in the saved answers JSON and read back
        /// by LoadConditionalDataFieldAnswers.
        /// </summary>
        const string SELECTED_ENTITIES_RESULT_KEY = "SelectedEntitiesResult";
        /// <summary>
        /// Tag of the content controls whose Title holds AskRef codes of the form
        /// [id~AskRef;option1|option2]. GetUsedQuestionIds, InsertConditionalDataFields and the
        /// ControlsFound count all look controls up by this tag.
        /// </summary>
        const string DATA_FIELD_CODE_CONTROL_TAG = "WordDAQuestion";
        const string QUESTION_FILE_PROPERTY_NAME = "LX-WORDDA-QUESTIONFILE";
        /// <summary>
        /// Name of the long document property holding all answers as one JSON object.
        /// SaveDataFillStateAsDocumentProperty writes it; GetDropdownFieldAnswers and
        /// LoadConditionalDataFieldAnswers read it.
        /// </summary>
        public const string DATA_FILL_ANSWERS_PROPERTY_NAME = "LX-DATAFILL-ANSWERS";
        /// <summary>
        /// Marker between a question id and its options. The id runs back to the nearest "[" and
        /// the "|"-separated options run forward to the next "]".
        /// </summary>
        const string DATA_FIELD_CODE_ANSWER_PREFIX = "~AskRef;";
        /// <summary>
        /// Marker for singular/plural codes, laid out like AskRef codes. The first option is used
        /// for a count of 1 or less and the second for anything larger.
        /// </summary>
        const string DATA_FIELD_SINGULAR_PLURAL_ANSWER_PREFIX = "~DBSP;";
        /// <summary>
        /// Marker of list codes "[id~DBNRef]". It has no trailing semicolon because the whole code
        /// is replaced by numbers rather than by an option.
        /// </summary>
        const string DATA_FIELD_LIST_ANSWER_PREFIX = "~DBNRef";
        const string DATA_FIELD_CODE_ANSWER_SEPARATOR = "|";
        /// <summary>
        /// Top-level keys of the saved answers JSON, each holding one serialized collection from
        /// the view model.
        /// </summary>
        const string SIMPLE_DATA_FIELD_KEY = "Simple";
        const string DROPDOWN_FIELD_KEY = "Dropdown";
        const string CONDITIONAL_DATA_FIELD_KEY = "Conditional";
        const string INTEGER_CONDITIONAL_DATA_FIELD_KEY = "IntegerConditional";
        const string AOS_DIALOG_RESULT_KEY = "AOSDialogResult";
        bool UsesConditionalFields { get; set; }
        bool UsesPromptFields { get; set; }
        public bool UsesChevronFields { get; private set; }
        public bool UsesSquareBracketsFields { get; private set; }
        /// <summary>
        /// GetDataFieldTitles assigns this count and the constructor then adds the prompt,
        /// special-character and question counts to it. The assignment must therefore happen before
        /// the addition. UpdateCustomFields resets it through the same call.
        /// </summary>
        public int ControlsFound { get; set; }
        /// <summary>
        /// Maps each prompt text to every document range showing it, so one answer fills all
        /// occurrences. GetPromptFields rebuilds it, RemoveDuplicateFields prunes it, and
        /// InsertPromptFields and FillTitleOfDocument write through it.
        /// </summary>
        Dictionary<string, List<Range>> promptRanges;
        /// <summary>
        /// Same shape as promptRanges, but for text between chevrons or square brackets. Each
        /// stored range includes both delimiters, so writing a value replaces the delimiters too.
        /// </summary>
        Dictionary<string, List<Range>> specialCharacterRanges;
        bool includeInformLawyerTags;
        /// <summary>
        /// Read from the LX-INFORM-AOS document property in the constructor.
        /// EnableAOSButtonIfNeeded can also turn it on, and when it is on, GetDataFieldTitles and
        /// InsertSimpleDataFields treat the AOS controls as ordinary data fields.
        /// </summary>
        bool includeInformAOSTag;
        /// <summary>
        /// Set when a matter is already loaded during the scan, or when InsertSimpleDataFields has
        /// written matter master controls. OnUpdateButtonClick uses it to decide whether to run the
        /// matter master and AOS placeholder filling.
        /// </summary>
        bool hasMatterMasterLoaded;
        IRefreshData parentRefreshData;
        /// <summary>
        /// Counts how often each field name has been used while panels are moved. It lives as long
        /// as the control, so counts keep growing across reevaluation passes.
        /// </summary>
        StringCounter nameCounter = new StringCounter();
        /// <summary>
        /// Lower-case prefixes of matter master titles that are filled from the author record. A
        /// title matches when its lower-case form starts with one, so "MatterLawyerName2" matches
        /// "matterlawyername".
        /// </summary>
        List<string> MatterLawyerFields = new List<string> { "matterlawyername", "matterlawyerphone", "matterlawyerfax", "matterlawyeremail", "matterlawyerlsn" };
        public SoldeTo.Windows.Inform.AOSDialogResult AOSResult { get; set; }
        /// <summary>
        /// Builds a fresh name-to-value map on every read, first from the data fields and then from
        /// the prompt and special-character fields. Blank values are left out. A prompt field
        /// overwrites a data field with the same name because it is written second.
        /// </summary>
        public Dictionary<string, string> FieldValues
        {
            get
            {
                Dictionary<string, string> FieldValues = new Dictionary<string, string>();

                foreach (SoldeTo.Common.Models.SimpleDataField @field in DataFillViewModel.DataFields)
                {
                    if (!string.IsNullOrWhiteSpace(@field.Value))
                        FieldValues[@field.Name] = @field.Value;
                }

                foreach (PromptOrSpecialCharacterDataField @field in DataFillViewModel.PromptAndSpecialCharacterFields)
                {
                    if (!string.IsNullOrWhiteSpace(@field.Value))
                        FieldValues[@field.Name] = @field.Value;
                }

                return FieldValues;
            }
        }

        /// <summary>
        /// Backing cache for UsesInformAuthors; null means the value has not been computed yet.
        /// </summary>
        bool? usesInformAuthors;
        public bool UsesInformAuthors
        {
            get
            {
                // Computed on the first read only and cached afterwards. It is true when the
                // document is not an Inform-type document and has at least one LX-INFORMLAWYER
                // control; later document changes are not seen.
                if (usesInformAuthors == null)
                {
                    usesInformAuthors = !InformUtils.IsDocumentInformType(document) && DocumentUtils.GetAllContentControls(document, "LX-INFORMLAWYER").Count() > 0;
                }
                return usesInformAuthors.Value;
            }
        }

        Document document;
        /// <summary>
        /// Write-only. It swaps the document used by later scans and inserts, but does not rescan
        /// or rebuild the view model.
        /// </summary>
        public Document Document
        {
            set
            {
                document = value;
            }
        }

        /// <summary>
        /// Created once in the constructor and set as DataContext. Every insert and save method
        /// reads the user's answers from it, and UpdateCustomFields merges new fields into it.
        /// </summary>
        private DataFillViewModel DataFillViewModel { get; set; }
        /// <summary>
        /// Contains the selected Companies, Firms, Clients, Contacts,
        /// defaults and alternatives within their RecipientGroupings
        /// and EntityGroupings
        /// </summary>
        public List<SelectedEntityModel> SelectedEntities { get; private set; }

        /// <summary>
        /// The constructor steps run in a fixed order. Protection is lifted before any range or
        /// control is read. EnableAOSButtonIfNeeded runs before GetDataFieldTitles because it can
        /// turn on includeInformAOSTag. The prompt and special-character scans run before
        /// RemoveDuplicateFields, which prunes the dictionaries they fill. Saved answers are
        /// applied to the questions only after the view model exists.
        /// </summary>
        public DataFillInnerUserControl(bool usesConditionalFileds = true, bool usePromptFields = true, bool useChevronFields = false, bool useSquareBracketsFields = false, bool includeInformLawyerTags = false,
            IRefreshData parentRefreshData = null, int selectedAuthorId = 0, Document document = null)
        {
            InitializeComponent();

            this.UsesConditionalFields = usesConditionalFileds;
            this.UsesPromptFields = usePromptFields;
            this.UsesChevronFields = useChevronFields;
            this.UsesSquareBracketsFields = useSquareBracketsFields;
            this.parentRefreshData = parentRefreshData;

            // A null document falls back to the Word application's active document. The parameter
            // shadows the field, so the field is set explicitly on the next line.
            document = document ?? ThisAddIn.Instance.Application.ActiveDocument;
            this.document = document;

            this.includeInformLawyerTags = includeInformLawyerTags;
            // AOS controls are read as data fields only when this property is exactly "True".
            // Otherwise it depends on EnableAOSButtonIfNeeded.
            includeInformAOSTag = DocumentPropertyUtil.ReadProperty("LX-INFORM-AOS", document) == "True";

            // Both question lists collapse when conditional fields are off. The prompt list
            // collapses only when none of the three text-based field kinds is in use.
            if (UsesConditionalFields == false)
            {
                this.ListQuestions.Visibility = Visibility.Collapsed;
                this.ListIntegerQuestions.Visibility = Visibility.Collapsed;
            }
            if (usePromptFields == false && useChevronFields == false && useSquareBracketsFields == false)
            {
                this.ListPromptAndSpecialCharacterFields.Visibility = Visibility.Collapsed;
            }
            // Protection stays lifted for all the scans below and is restored by ReProtectIfNeeded
            // before the saved answers are loaded.
            var pm = new ProtectionManager(document, false);
            pm.UnprotectIfNeeded(true);

            EnableAOSButtonIfNeeded();

            var promptFields = GetPromptFields();
            var specialCharacterFields = GetSpecialCharacterFields();
            // The Key holds the simple fields and the Value holds every content control scanned.
            // RemoveDuplicateFields uses those controls to discard prompt and bracket ranges that
            // are really content controls.
            var dataFieldTitlesTuple = GetDataFieldTitles(selectedAuthorId);
            var dropdownFields = GetDropdownFields();

            var concatFields = RemoveDuplicateFields(specialCharacterFields, promptFields, dataFieldTitlesTuple.Value);

            DataFillViewModel = new DataFillViewModel
            {
                DataFields = dataFieldTitlesTuple.Key,
                DropdownFields = dropdownFields,
                Questions = GetQuestions(),
                IntegerQuestions = GetIntegerQuestions(),
                PromptAndSpecialCharacterFields = concatFields,
            };
            // Adds to the count just assigned inside GetDataFieldTitles. Dropdown fields are not
            // part of this count.
            ControlsFound += concatFields.Count + DataFillViewModel.Questions.Count + DataFillViewModel.IntegerQuestions.Count;

            // Questions are shown first only when conditional fields are in use and at least one
            // question was found. OnUpdateButtonClick relies on this flag to split its work over
            // two clicks.
            if (usesConditionalFileds)
            {
                if (DataFillViewModel.Questions.Count > 0 || DataFillViewModel.IntegerQuestions.Count > 0)
                    DataFillViewModel.ShowingQuestions = true;
            }
            pm.ReProtectIfNeeded();

            // Earlier answers from the saved JSON are copied onto the freshly built questions,
            // matched by name, before the view model is bound.
            LoadConditionalDataFieldAnswers(DataFillViewModel.Questions, DataFillViewModel.IntegerQuestions);

            DataContext = DataFillViewModel;


            // The item containers for the lists exist only after load, so moving and ordering the
            // panels waits for the Loaded event.
            Loaded += DataFillInnerUserControl_Loaded;
        }

        /// <summary>
        /// Makes one DropdownField per distinct trimmed Title across parent and child dropdown
        /// controls, visiting parents first. A saved field with the same Id is reused, so earlier
        /// selections come back; otherwise a new one is created. Options come from the server list.
        /// The order position is the start of the first control seen with that Id. Controls with a
        /// null Title are skipped, and fields left with no options are dropped from the result.
        /// </summary>
        private ObservableCollection<DropdownField> GetDropdownFields()
        {
            var result = new List<DropdownField>();
            var allControls = new List<ContentControl>();
            var dropdowns = AdminPanelWebApi.GetAllDropdowns();
            var answers = GetDropdownFieldAnswers();

            var controls = GetControlsWithTag("LX-PARENT-DROPDOWN");
            controls.AddRange(GetControlsWithTag("LX-CHILD-DROPDOWN"));

            foreach (var control in controls)
            {
                var tagSplit = control.Title;
                if (tagSplit == null)
                    continue;

                // An Id already in the result is not built again, so only the first control with
                // that Id sets the field's position.
                var dropdownField = result.FirstOrDefault(x => x.Id == tagSplit.Trim());
                if (dropdownField == null)
                {
                    dropdownField = answers.FirstOrDefault(x => x.Id == tagSplit.Trim()) ?? new DropdownField() { Id = tagSplit.Trim() };

                    dropdownField.GetOptions(dropdowns);
                    dropdownField.AddNoneOptionToParentsWithSingleChildren();
                    dropdownField.OrderRangeStartPosition = control.Range.Start;
                    result.Add(dropdownField);
                }
                if (dropdownField.Options != null && dropdownField.Options.Count > 0)
                    allControls.Add(control);
            }

            return new ObservableCollection<DropdownField>(new ObservableCollection<DropdownField>(result.Where(x => x.Options != null && x.Options.Count > 0)));
        }

        /// <summary>
        /// Deserializes each entry under the Dropdown key of the saved answers JSON. A missing
        /// property or key gives an empty list, while text that is not a JSON object makes
        /// JObject.Parse throw.
        /// </summary>
        private List<DropdownField> GetDropdownFieldAnswers()
        {
            var result = new List<DropdownField>();
            var serializedDropdownAnswers = DocumentPropertyUtil.ReadLongProperty(DATA_FILL_ANSWERS_PROPERTY_NAME, document);
            if (serializedDropdownAnswers != null)
            {
                if (JObject.Parse(serializedDropdownAnswers).TryGetValue(DROPDOWN_FIELD_KEY, out var serializedParentDropdownFields))
                {
                    foreach (var serializedDropdownField in serializedParentDropdownFields)
                    {
                        result.Add(serializedDropdownField.ToObject<DropdownField>());
                    }
                }
            }


            return result;
        }

        /// <summary>
        /// Acts only when the document has LX-INFORM-AOS controls and is not an Inform-type
        /// document. With a loaded matter that has entities, the button that opens the AOS dialog
        /// is shown. Otherwise includeInformAOSTag is set, so the controls become plain fields. The
        /// entity count is requested only when a matter is loaded.
        /// </summary>
        private void EnableAOSButtonIfNeeded()
        {
            bool hasAOS = DocumentUtils.GetAllContentControls(document, "LX-INFORM-AOS").Count() > 0;

            if (hasAOS && !InformUtils.IsDocumentInformType(document))
            {
                var matterMasterPaneUtilsExists = MatterMasterPaneUtils.HasMatterMasterMatterLoaded;
                var entityCount = matterMasterPaneUtilsExists ? MatterMasterPaneUtils.GetEntityCount() : 0;

                if (matterMasterPaneUtilsExists && entityCount > 0)
                {
                    OpenAOSDialogButton.Visibility = Visibility.Visible;
                }
                else
                {
                    includeInformAOSTag = true;
                }
            }
        }

        /// <summary>
        /// Moves the generated panels into one panel and orders them. With a parent, they go into
        /// the parent's shared panel so fields from several inner controls are ordered together by
        /// the parent. Without one, they go into FieldContainer and follow the configured order.
        /// The handler unsubscribes itself, so this runs on the first load only.
        /// </summary>
        private void DataFillInnerUserControl_Loaded(object sender, RoutedEventArgs e)
        {
            if (parentRefreshData != null)
            {
                AddChildrenToRefreshData(parentRefreshData.ParentControl);
                parentRefreshData.OrderFields();
            }
            else
            {
                AddChildrenToRefreshData(FieldContainer);
                OrderFields();
            }

            Loaded -= DataFillInnerUserControl_Loaded;
        }

        /// <summary>
        /// Collects StackPanels sitting directly in the panel whose DataContext is a data field,
        /// recording the panel itself as their current parent. Other children, such as the AOS
        /// button, are ignored. An exception on one child is logged and that child is skipped.
        /// </summary>
        private List<MovableField> GetMovableFieldsFromRefreshData(Panel parentControl)
        {
            List<MovableField> movableFields = new List<MovableField>();
            foreach (object item in parentControl.Children)
            {
                try
                {
                    var sp = item as StackPanel;
                    if (sp == null)
                        continue;

                    var dc = sp.DataContext;
                    if (dc is IDataField)
                    {
                        movableFields.Add(new MovableField
                        {
                            Item = dc as IDataField,
                            DockPanel = parentControl,
                            StackPanel = sp,
                            OrderRangeStartPosition = (dc as IDataField).OrderRangeStartPosition
                        });
                    }
                }
                catch (Exception ex)
                {
                    Logger.LogException(ex);
                }
            }
            return movableFields;
        }

        /// <summary>
        /// Gathers panels from the three item lists, plus, on reevaluation, those already moved,
        /// and sorts them by document start. Each panel is then detached and appended to
        /// parentControl, so the children end in document order. MovableField has no equality
        /// override, so Union removes only identical instances and acts as a concatenation here.
        /// </summary>
        private void AddChildrenToRefreshData(Panel parentControl, bool reevaluate = false)
        {
            List<MovableField> existingChildren = new List<MovableField>();
            if (reevaluate)
                existingChildren = GetMovableFieldsFromRefreshData(parentControl);

            List<MovableField> dataFieldContainerChildren = AddChildrenToRefreshData(ListDataFields);
            List<MovableField> promptAndSpecialCharacterFieldsChildren = AddChildrenToRefreshData(ListPromptAndSpecialCharacterFields);
            List<MovableField> dropdownFieldsChildren = AddChildrenToRefreshData(ListDropdownFields);
            List<MovableField> movableFields = existingChildren.Union(dataFieldContainerChildren).Union(promptAndSpecialCharacterFieldsChildren).Union(dropdownFieldsChildren).OrderBy(x => x.OrderRangeStartPosition).ToList();

            // On the first pass the AOS button moves to the target panel ahead of all fields. On
            // reevaluation it is already there.
            if (!reevaluate)
            {
                FieldContainer.Children.Remove(OpenAOSDialogButton);
                parentControl.Children.Add(OpenAOSDialogButton);
            }

            foreach (var field in movableFields)
            {
                var name = field.Item.Name;
                name = GetUniqueDataFieldName(name);

                // A WPF element can have only one parent, so the panel is detached before it is
                // added. Its DataContext is then set to the item so its bindings no longer rely on
                // the container it came from.
                field.DockPanel.Children.Remove(field.StackPanel);
                field.StackPanel.Name = name;
                parentControl.Children.Add(field.StackPanel);
                field.StackPanel.DataContext = field.Item;
            }
        }


        /// <summary>
        /// For every item, this finds the container generated for it and the first StackPanel
        /// inside. ContainerFromItem returns null before the containers exist, which is why callers
        /// run on Loaded or LayoutUpdated. The outer panel gets this control's DataContext and the
        /// inner one the item. Only IDataField items are returned, and a failure on one item is
        /// logged and skipped.
        /// </summary>
        private List<MovableField> AddChildrenToRefreshData(ItemsControl itemsControl)
        {
            var movableFields = new List<MovableField>();

            foreach (object surname in itemsControl.Items)
            {
                try
                {
                    var panel = itemsControl.ItemContainerGenerator.ContainerFromItem(surname) as FrameworkElement;
                    var stackPanel = DocumentUtils.FindVisualChild<StackPanel>(panel);
                    if (stackPanel != null)
                    {
                        stackPanel.DataContext = DataContext;
                        var childStackPanel = DocumentUtils.FindVisualChild<StackPanel>(stackPanel);
                        if (childStackPanel != null)
                        {
                            childStackPanel.DataContext = surname;
                        }

                        // The current parent is recorded so the panel can be detached from it
                        // before the move.
                        var dockPanel = stackPanel.Parent as DockPanel;

                        if (surname is IDataField)
                        {
                            movableFields.Add(new MovableField
                            {
                                Item = surname as IDataField,
                                DockPanel = dockPanel,
                                StackPanel = stackPanel,
                                OrderRangeStartPosition = (surname as IDataField).OrderRangeStartPosition,
                            });
                        }
                    }
                }
                catch (Exception e)
                {
                    Logger.LogException(e);
                }
            }

            return movableFields;
        }

        /// <summary>
        /// Reads the TaskPaneFieldOrder setting for the "Letters" category in the active document
        /// language and lets TaskpaneFieldOrderer rearrange FieldContainer. It is used only when no
        /// parent does the ordering.
        /// </summary>
        private void OrderFields()
        {
            var order = SettingsManager.GetSetting("TaskPaneFieldOrder", "Letters", null, MLanguageUtil.ActiveDocumentLanguage);
            var taskpaneFieldOrderer = new TaskpaneFieldOrderer();
            taskpaneFieldOrderer.OrderFields(order, FieldContainer);
        }

        /// <summary>
        /// Registers the name in nameCounter. The first use keeps the name, a repeated name gets a
        /// number appended, and the result is passed through
        /// TaskpaneFieldOrderer.EncodeDataFieldName.
        /// </summary>
        private string GetUniqueDataFieldName(string name)
        {
            this.nameCounter.AddString(name);

            if (this.nameCounter.GetStringCount(name) > 1)
                name += (this.nameCounter.GetStringCount(name) + 1).ToString();

            return TaskpaneFieldOrderer.EncodeDataFieldName(name);
        }

        /// <summary>
        /// Mutates both range dictionaries and both input collections. A prompt range is dropped
        /// when a special-character range or a scanned content control has exactly its start and
        /// end. A special-character range is dropped on an exact content-control match. Keys left
        /// with no ranges are deleted, and fields whose key is gone are removed. The survivors are
        /// merged and ordered by their earliest start in either dictionary.
        /// </summary>
        private ObservableCollection<PromptOrSpecialCharacterDataField> RemoveDuplicateFields(ObservableCollection<PromptOrSpecialCharacterDataField> specialCharacterFields, ObservableCollection<PromptOrSpecialCharacterDataField> promptFields, List<ContentControl> controls)
        {
            /*
             * [[PROVINCE CODE]] looks like this in the prompt range dictionary
             * [
             *     PROVINCE CODE
             *     [
             *         PROVINCE CODE
             *     ]
             * ]
             * the bracket are not actually part of the range, so remove these from the prompt range array they appear
             */
            List<string> keyToRemove = new List<string>();
            // Keys are removed only after the loop, because removing from a Dictionary while
            // enumerating it throws InvalidOperationException. Changing the range lists stored as
            // values is allowed.
            foreach (var spKeyValue in promptRanges)
            {
                // Walking backwards keeps the indices of ranges not yet visited valid after a
                // removal.
                for (int i = spKeyValue.Value.Count - 1; i >= 0; i--)
                {
                    if (specialCharacterRanges.Where(x => x.Value.Where(y => y.Start == spKeyValue.Value[i].Start && y.End == spKeyValue.Value[i].End).Count() > 0).Count() > 0)
                        spKeyValue.Value.Remove(spKeyValue.Value[i]);
                    // If special character has a content control in it, it means it's no a prompt field, remove it from the list
                    else if (controls.Where(x => x.Range.Start == spKeyValue.Value[i].Start && x.Range.End == spKeyValue.Value[i].End).Any())
                        spKeyValue.Value.Remove(spKeyValue.Value[i]);
                }
                if (spKeyValue.Value.Count == 0)
                {
                    keyToRemove.Add(spKeyValue.Key);
                }
            }
            foreach (string spKey in keyToRemove)
            {
                promptRanges.Remove(spKey);
            }

            // A prompt field survives only if its name still has ranges after pruning; the same
            // rule is applied to special-character fields below.
            for (int i = promptFields.Count - 1; i >= 0; i--)
            {
                var spField = promptFields[i];
                if (!promptRanges.TryGetValue(spField.Name, out var ranges))
                    promptFields.Remove(spField);
            }

            keyToRemove = new List<string>();
            foreach (var spKeyValue in specialCharacterRanges)
            {
                for (int i = spKeyValue.Value.Count - 1; i >= 0; i--)
                {
                    // If special character has a content control in it, it means it's no a special character, remove it from the list
                    if (controls.Where(x => x.Range.Start == spKeyValue.Value[i].Start && x.Range.End == spKeyValue.Value[i].End).Any())
                        spKeyValue.Value.Remove(spKeyValue.Value[i]);
                }
                if (spKeyValue.Value.Count == 0)
                {
                    keyToRemove.Add(spKeyValue.Key);
                }
            }
            foreach (string spKey in keyToRemove)
            {
                specialCharacterRanges.Remove(spKey);
            }

            for (int i = specialCharacterFields.Count - 1; i >= 0; i--)
            {
                var spField = specialCharacterFields[i];
                if (!specialCharacterRanges.TryGetValue(spField.Name, out var ranges))
                    specialCharacterFields.Remove(spField);
            }


            // Special-character fields are placed before prompt fields, and OrderBy is stable. Two
            // fields with the same name and start therefore keep that order.
            var concatList = specialCharacterFields.ToList();
            concatList.AddRange(promptFields);
            return new ObservableCollection<PromptOrSpecialCharacterDataField>(concatList.OrderBy(x => GetFirstRangeStart(x.Name)));
        }

        /// <summary>
        /// Returns the smallest range start for the name across both dictionaries, or int.MaxValue
        /// when neither has it, which sorts such a field last. Example: prompt starts 120 and 40
        /// with a bracket start of 75 give 40.
        /// </summary>
        private int GetFirstRangeStart(string name)
        {
            int key1MinStart = int.MaxValue;
            int key2MinStart = int.MaxValue;

            if (promptRanges.TryGetValue(name, out var key1Ranges))
                key1MinStart = key1Ranges.Min(y => y.Start);
            if (specialCharacterRanges.TryGetValue(name, out var key2Ranges))
                key2MinStart = key2Ranges.Min(y => y.Start);

            return Math.Min(key1MinStart, key2MinStart);
        }

        /// <summary>
        /// Resets specialCharacterRanges, then scans chevron pairs and after them square-bracket
        /// pairs, each only if enabled. It makes one field per distinct text. The literal
        /// comparison strips the first and last character, so the other-lawyers key tested is
        /// "name, address of other lawyers", and that field gets a multi-line box.
        /// </summary>
        private ObservableCollection<PromptOrSpecialCharacterDataField> GetSpecialCharacterFields()
        {
            var specialCharacterFieldTitles = new List<PromptOrSpecialCharacterDataField>();
            specialCharacterRanges = new Dictionary<string, List<Range>>();
            if (UsesChevronFields)
            {
                GetSpecialCharacterFields("«", "»");
            }
            if (UsesSquareBracketsFields)
            {
                GetSpecialCharacterFields("[", "]");
            }

            foreach (var specialCharacterField in specialCharacterRanges.Keys)
            {
                specialCharacterFieldTitles.Add(new PromptOrSpecialCharacterDataField(specialCharacterField, false));
                if (specialCharacterField == "«name, address of other lawyers»".Substring(1, "«name, address of other lawyers»".Length - 2))
                    //the other lawyers block gets a multi-line textbox
                    specialCharacterFieldTitles.Last().MultiLine = true;
            }

            // Every key has at least one range and exactly one field of that name, so
            // FirstOrDefault finds a field. Its position becomes the start of the first range
            // recorded for the key.
            foreach (var item in specialCharacterRanges)
                specialCharacterFieldTitles.FirstOrDefault(x => x.Name == item.Key).OrderRangeStartPosition = item.Value.FirstOrDefault().Start;

            return new ObservableCollection<PromptOrSpecialCharacterDataField>(specialCharacterFieldTitles);
        }

        /// <summary>
        /// Finds each opening character in the whole document, then looks for the closing character
        /// only in the rest of that paragraph, excluding the paragraph mark, so a pair never spans
        /// paragraphs. The trimmed text between them is the key, and the range including both
        /// delimiters is stored. Example: "Dear «Client Name»," stores "«Client Name»" under
        /// "Client Name". Blank inner text is ignored.
        /// </summary>
        private void GetSpecialCharacterFields(string startChar, string endChar)
        {
            int prevStart = -1;

            var content = document.Content;
            var find = content.Find;
            find.Text = startChar;
            find.Forward = true;

            find.Execute();
            // Find moves content onto each match. The loop ends when nothing more is found or a
            // match does not start after the previous one, which stops a search that keeps landing
            // on the same spot.
            while (find.Found && content.Start > prevStart)
            {
                prevStart = content.Start;

                // The paragraph of the match, shortened by one character, leaves out its paragraph
                // mark so the closing search cannot run into the next paragraph.
                var trimRange = content.Paragraphs.First.Range;
                trimRange.MoveEnd(WdUnits.wdCharacter, -1);

                // The closing search starts just after the opening character. Once Execute
                // succeeds, trimRange covers the closing character itself, so its Start and End
                // mark the inner text's end and the pair's end.
                trimRange.Start = content.End;
                var endFind = trimRange.Find;
                endFind.Text = endChar;
                endFind.Forward = true;

                endFind.Execute();
                if (endFind.Found)
                {
                    if (content.Start < trimRange.End)
                    {
                        var titleR = Utils.TrimRange(document.Range(content.End, trimRange.Start));
                        var bracketR = Utils.TrimRange(document.Range(content.Start, trimRange.End));
                        string specialCharacterText = titleR.get_XML(false).GetTextText()?.Trim();
                        if (!string.IsNullOrWhiteSpace(specialCharacterText))
                        {
                            // Text that differs from an existing key only in case is stored under
                            // that key's first-seen spelling.
                            specialCharacterText = GetExistingOrThis(specialCharacterRanges, specialCharacterText);
                            if (!specialCharacterRanges.ContainsKey(specialCharacterText))
                            {
                                specialCharacterRanges[specialCharacterText] = new List<Range>();
                            }
                            specialCharacterRanges[specialCharacterText].Add(bracketR);
                        }
                    }
                }
                find.Execute();
            }
        }

        /// <summary>
        /// When prompt fields are off, the Prompt-style scan still runs so the ranges exist, and
        /// this replaces promptRanges. Every range under the exact key "TITLE OF DOCUMENT" is
        /// overwritten with the form name.
        /// </summary>
        internal void FillTitleOfDocument(string formName)
        {
            if (UsesPromptFields == false)
                GetPromptFields(true);

            if (promptRanges != null && promptRanges != null && promptRanges.TryGetValue("TITLE OF DOCUMENT", out var ranges))
            {
                foreach (var range in ranges)
                {
                    range.Text = formName;
                }
            }
        }

        /// <summary>
        /// Copies values onto data fields with exactly the same name; other fields keep their
        /// values. A null map or a missing view model does nothing. Prompt and special-character
        /// fields are not touched, unlike in ApplyValues.
        /// </summary>
        public void ApplyDataSourceValues(Dictionary<string, string> values)
        {
            if (values == null)
            {
                return;
            }

            if (DataFillViewModel?.DataFields != null)
            {
                foreach (var dataField in DataFillViewModel.DataFields)
                {
                    if (values.TryGetValue(dataField.Name, out var dataFieldValue))
                    {
                        dataField.Value = dataFieldValue;
                    }
                }
            }
        }

        /// <summary>
        /// Collects the controls that become simple fields: the WordDA family of tags, the Inform
        /// lawyer and AOS tags when enabled, every date control, and matter master controls when no
        /// matter is loaded. Only one field is kept per Title. It returns the fields together with
        /// the full control list and assigns ControlsFound. An exception while handling one control
        /// skips that control.
        /// </summary>
        private KeyValuePair<ObservableCollection<SimpleDataField>, List<ContentControl>> GetDataFieldTitles(int selectedAuthorId = 0)
        {
            ObservableCollection<SimpleDataField> dataFieldTitles = new ObservableCollection<SimpleDataField>();

            var dataControls = GetControlsWithTag("WordDA");
            dataControls.AddRange(GetControlsWithTag("WordDA-HWE"));
            dataControls.AddRange(GetControlsWithTag("WordDAMultiLine"));
            if (includeInformLawyerTags)
                dataControls.AddRange(GetControlsWithTag("LX-INFORMLAWYER"));
            if (includeInformAOSTag)
                dataControls.AddRange(GetControlsWithTag("LX-INFORM-AOS"));
            // Date-type controls are added whatever their tag, so a tagged date control can be in
            // the list twice. The Title check below keeps only one field for it.
            dataControls.AddRange(document.GetAllContentControls().Where(x => x.Type == WdContentControlType.wdContentControlDate));
            // With a matter loaded, matter master controls are left to
            // FillMatterMasterPlaceholders in OnUpdateButtonClick.
            if (!MatterMasterPaneUtils.HasMatterMasterMatterLoaded)
                dataControls.AddRange(GetControlsWithTag(MatterMasterPaneUtils.MATTER_MASTER_TAG));
            else
                hasMatterMasterLoaded = true;

            var dateControls = new SplittedDateControlCollection();

            // This is an assignment, not an addition, and it also counts the conditional-code
            // controls tagged WordDAQuestion.
            ControlsFound = dataControls.Count + GetControlsWithTag(DATA_FIELD_CODE_CONTROL_TAG).Count;
            if (dataControls.Count() > 0)
            {
                bool hasFetchedAuthorAndPricing = false;
                AuthorWithPathsDTO author = null;
                bool doAdd = true;

                foreach (var control in dataControls)
                {
                    try
                    {
                        // Pieces of a split date control share one Title. They are gathered in
                        // dateControls, and the field is created only when the piece that
                        // completes the set is reached; later pieces are skipped by the title
                        // check.
                        if (control.Type == WdContentControlType.wdContentControlDate && SplittedDateControl.IsSplittedDateControl(control))
                        {
                            //if we already added this split date control, skip it
                            if (dataFieldTitles.Any(field => field.Name == control.Title))
                                continue;
                            //a split date control is added only once all of its pieces have been found
                            if (!dateControls.IsSplittedDateControlComplete(control))
                            {
                                dateControls.AddSplittedDateControl(control);
                                if (!dateControls.IsSplittedDateControlComplete(control))
                                {
                                    //we didn't find it yet, it will be added later
                                    continue;
                                }
                            }
                        }
                        else if (dataFieldTitles.Any(field => field.Name == control.Title))
                        {
                            continue;
                        }
                        // The checks below run in order and later ones win. A WordDAMultiLine
                        // control whose Title has the word "Date" ends up as Date, and the entity
                        // types apply only when the Title is not treated as a date.
                        DataFieldType dataFieldControlType = DataFieldType.SingleLine;

                        if (control.Tag == "WordDAMultiLine")
                            dataFieldControlType = DataFieldType.MultiLine;
                        if (control.Title == "Documents Served" && control.Tag == "LX-INFORM-AOS")
                            dataFieldControlType = DataFieldType.MultiLine;
                        if (this.ContainsWord(control.Title, "Date") || control.Type == WdContentControlType.wdContentControlDate)
                            dataFieldControlType = DataFieldType.Date;
                        else if (control.Title.Equals("Company", StringComparison.OrdinalIgnoreCase))
                            dataFieldControlType = DataFieldType.Company;
                        else if (control.Title.Equals("Firm", StringComparison.OrdinalIgnoreCase))
                            dataFieldControlType = DataFieldType.Firm;
                        else if (control.Title.Equals("Client", StringComparison.OrdinalIgnoreCase))
                            dataFieldControlType = DataFieldType.Client;
                        else if (control.Title.Equals("Contact", StringComparison.OrdinalIgnoreCase))
                            dataFieldControlType = DataFieldType.Contact;
                        else if (control.Title.Equals("CourtName", StringComparison.OrdinalIgnoreCase))
                            dataFieldControlType = DataFieldType.Court;

                        // The starting value is the control's current text. It is cleared when it
                        // still equals the Title or the placeholder is showing, so an unfilled
                        // control gives an empty value.
                        string title = control.Range.GetTrueTextOfRange();
                        //old style data fields can have brackets
                        if (dataFieldControlType == DataFieldType.SingleLine || dataFieldControlType == DataFieldType.MultiLine)
                            title = title.Trim('[', ']', '«', '»');
                        if (control.Title == title || control.ShowingPlaceholderText)
                            title = string.Empty;

                        DateTime? completeDate = null;
                        // CONVERT TO DATE
                        if (control.Type == WdContentControlType.wdContentControlDate)
                        {
                            //broken down date
                            if (SplittedDateControl.IsSplittedDateControl(control))
                            {
                                completeDate = dateControls.GetCompleteDate(control.Title);
                            }
                            else
                            {
                                // A plain date control's text is parsed with its own display
                                // format and the culture mapped from its display locale. Text that
                                // does not match leaves the value as read from the control.
                                if (DateTime.TryParseExact(control.Range.Text, control.DateDisplayFormat, CultureInfo.CreateSpecificCulture(MLanguageUtil.GetResource(MLanguageResourceEnum.DateCultureID, (Microsoft.Office.Core.MsoLanguageID)control.DateDisplayLocale)), DateTimeStyles.None, out var date))
                                {
                                    completeDate = date;
                                }
                            }
                            //if we found a valid date, display it in the invariant culture
                            if (completeDate != null)
                                title = completeDate.Value.ToString(CultureInfo.InvariantCulture);
                        }

                        //matter master
                        if (control.Tag == "LX-MATTERMASTER")
                        {
                            // Only an empty matter master control is filled from the author or
                            // company; one that already has text keeps it.
                            var useLawyerInformation = string.IsNullOrWhiteSpace(title);

                            if (useLawyerInformation)
                            {
                                var titleSpecified = MatterLawyerFields.Where(x => control.Title?.ToLower()?.StartsWith(x) ?? false).FirstOrDefault();
                                if (titleSpecified != null)
                                {
                                    // The author is fetched at most once per scan, and only when a
                                    // lawyer title is met. A selectedAuthorId above 0 picks that
                                    // author; otherwise the current author is used.
                                    if (!hasFetchedAuthorAndPricing)
                                    {
                                        hasFetchedAuthorAndPricing = true;
                                        if (selectedAuthorId > 0)
                                            author = AdminPanelWebApi.GetAuthor(selectedAuthorId);
                                        else
                                            author = AdminPanelWebApi.GetCurrentAuthor();
                                    }
                                    if (author != null)
                                    {
                                        switch (titleSpecified)
                                        {
                                            case "matterlawyername":
                                                // Blank name parts are skipped: Prefix "Mr",
                                                // FirstName "A", no middle name, LastName "B" and no
                                                // suffix give "Mr A B".
                                                title = String.Join(" ", new List<string> { author.Prefix, author.FirstName, author.MiddleName, author.LastName, author.Suffix }.Where(x => !string.IsNullOrWhiteSpace(x)));
                                                break;
                                            case "matterlawyerphone":
                                                title = BaseUtils.GetContactFirstInformation(author.ContactInformations, "Phone");
                                                break;
                                            case "matterlawyerfax":
                                                title = BaseUtils.GetContactFirstInformation(author.ContactInformations, "Fax");
                                                break;
                                            case "matterlawyeremail":
                                                title = BaseUtils.GetContactFirstInformation(author.ContactInformations, "Email");
                                                break;
                                            case "matterlawyerlsn":
                                                title = author.LawyerNumber;
                                                break;
                                        }
                                    }
                                }

                                // Titles that start with "@" and contain "_company" get the
                                // company name from the current author's settings. This happens
                                // only when a non-zero company id is set and the lookup returns
                                // details.
                                if ((control.Title?.StartsWith("@") ?? false) && control.Title?.ToLower()?.Contains("_company") == true)
                                {
                                    var CompanyDetails = ManageUsers.CurrentAuthorSettings;
                                    if (CompanyDetails != null && CompanyDetails.CompanyId != null && CompanyDetails?.CompanyId != 0)
                                    {
                                        var companyDetails = AdminPanelWebApi.GetCompanyDetails((int)CompanyDetails.CompanyId);
                                        if (companyDetails != null)
                                        {
                                            title = companyDetails.Name;
                                        }

                                    }

                                }
                            }

                            // Long style of cause controls never become fields, whether or not
                            // they already hold text. doAdd is reset after each control.
                            if (control.Title?.ToLower()?.StartsWith("longstyleofcause") == true)
                            {
                                doAdd = false;
                            }
                        }

                        if (doAdd)
                        {
                            // Add remaining control types if necessary
                            var field = new SimpleDataField(control.Title, title, dataFieldControlType);
                            field.OrderRangeStartPosition = control.Range.Start;
                            dataFieldTitles.Add(field);
                        }

                        doAdd = true;
                    }
                    catch (Exception)
                    {
                    }
                }
            }
            return new KeyValuePair<ObservableCollection<SimpleDataField>, List<ContentControl>>(dataFieldTitles, dataControls);
        }

        /// <summary>
        /// Runs a whole-word, case-insensitive test over the space-separated parts of the title.
        /// "Date of Birth" contains "date" and "Update" does not. An empty word always matches, and
        /// a null title never does.
        /// </summary>
        private bool ContainsWord(string title, string word)
        {
            if (string.IsNullOrEmpty(word))
                return true;
            if (title == null)
                return false;
            return title.Trim().ToLower().Split(new string[] { " " }, StringSplitOptions.RemoveEmptyEntries).ToList().Contains(word.ToLower());
        }

        /// <summary>
        /// Always replaces promptRanges with a new, possibly empty dictionary. The search runs only
        /// when prompt fields are in use or alwaysSearch is set, and a "Prompt" style exists. Each
        /// found run's text passes through BaseUtils.TrimNonAlphaNumeric, is trimmed and loses
        /// trailing ']' and '»' to form the key. Runs whose keys differ only in case share one
        /// field.
        /// </summary>
        private ObservableCollection<PromptOrSpecialCharacterDataField> GetPromptFields(bool alwaysSearch = false)
        {
            var promptStyle = Utils.GetStyleByName("Prompt", document);

            promptRanges = new Dictionary<string, List<Range>>();
            var promptFieldsTitles = new ObservableCollection<PromptOrSpecialCharacterDataField>();

            List<string> promptsContainingAnswer = new List<string>();

            if ((alwaysSearch || UsesPromptFields))
            {
                if (promptStyle != null)
                {
                    var content = document.Content;
                    // Collapsing to the start makes the style search begin at the top of the
                    // document and move forward.
                    content.Collapse(WdCollapseDirection.wdCollapseStart);
                    var find = content.Find;
                    find.ClearFormatting();
                    find.set_Style(promptStyle);
                    find.Format = true;
                    find.Forward = true;
                    find.Execute();

                    int prevStart = -1;

                    // The same no-progress guard as in the special-character scan ends the loop
                    // when a match does not advance.
                    while (find.Found && content.Start > prevStart)
                    {
                        prevStart = content.Start;

                        var curRange = Utils.TrimRange(content);

                        string key = BaseUtils.TrimNonAlphaNumeric(curRange.get_XML(false).GetTextText())?.Trim()?.TrimEnd(']', '»');

                        if (!string.IsNullOrWhiteSpace(key))
                        {
                            key = GetExistingOrThis(promptRanges, key);
                            if (!promptRanges.ContainsKey(key))
                            {
                                promptRanges[key] = new List<Range>();
                            }
                            dynamic style = curRange.Paragraphs.First.Style;
                            // A run in a paragraph whose style is named "ToAndTo" marks its key;
                            // the field is then built with true as its second argument.
                            if (style != null && style.NameLocal == "ToAndTo")
                                promptsContainingAnswer.Add(key);
                            promptRanges[key].Add(curRange);
                        }
                        find.Execute();
                    }

                    foreach (var key in promptRanges.Keys)
                    {
                        promptFieldsTitles.Add(new PromptOrSpecialCharacterDataField(key, promptsContainingAnswer.Contains(key)));
                    }
                    // The search only moves forward, so the first range stored for a key is its
                    // earliest occurrence and becomes the field's position.
                    foreach (var item in promptRanges)
                        promptFieldsTitles.FirstOrDefault(x => x.Name == item.Key).OrderRangeStartPosition = item.Value.FirstOrDefault().Start;
                }
            }
            return promptFieldsTitles;
        }

        /// <summary>
        /// Returns the spelling of an existing key that equals text ignoring case, or text itself.
        /// "Client Name" and "CLIENT NAME" thus share whichever spelling was seen first. The
        /// parameter shadows the field, so this works on whichever dictionary is passed.
        /// </summary>
        private string GetExistingOrThis(Dictionary<string, List<Range>> promptRanges, string text)
        {
            if (promptRanges == null)
                return text;
            foreach (var keyValue in promptRanges)
            {
                if (keyValue.Key.ToLower() == text.ToLower())
                    return keyValue.Key;
            }
            return text;
        }

        /// <summary>
        /// The question file property is a JSON object keyed by question id. Only ids still used by
        /// unanswered AskRef controls, or by any RTF ask control, become questions, in JSON order.
        /// A missing property gives an empty list.
        /// </summary>
        private ObservableCollection<ConditionalDataField> GetQuestions()
        {
            var results = new ObservableCollection<ConditionalDataField>();
            var questionsJson = DocumentPropertyUtil.ReadLongProperty(QUESTION_FILE_PROPERTY_NAME, document);
            if (questionsJson != null)
            {
                var usedQuestionIds = GetUsedQuestionIds(true);
                var jsonObject = JObject.Parse(questionsJson);
                foreach (var pair in jsonObject)
                {
                    var questionId = pair.Key;
                    if (usedQuestionIds.Contains(questionId))
                    {
                        var clauseBuilderQuestion = pair.Value.ToObject<ClauseBuilderQuestion>();
                        results.Add(new ConditionalDataField(
                            clauseBuilderQuestion.Variable,
                            clauseBuilderQuestion.Question,
                            clauseBuilderQuestion.Answer1,
                            clauseBuilderQuestion.Answer2,
                            clauseBuilderQuestion.AdditionalAnswers,
                            false));
                    }
                }
            }

            return results;
        }

        /// <summary>
        /// Same as GetQuestions but for the integer question file. Only ids used by unanswered
        /// integer controls or RB bookmarks are kept, and each question starts with the value 1.
        /// </summary>
        private ObservableCollection<IntegerConditionalDataField> GetIntegerQuestions()
        {
            var results = new ObservableCollection<IntegerConditionalDataField>();
            var questionsJson = DocumentPropertyUtil.ReadLongProperty("LX-WORDDA-INTEGERQUESTIONFILE", document);
            if (questionsJson != null)
            {
                var usedQuestionIds = GetUsedIntegerQuestionIds(true);
                var jsonObject = JObject.Parse(questionsJson);
                foreach (var pair in jsonObject)
                {
                    var questionId = pair.Key;
                    if (usedQuestionIds.Contains(questionId))
                    {
                        var clauseBuilderQuestion = pair.Value.ToObject<ClauseBuilderIntegerQuestion>();
                        results.Add(new IntegerConditionalDataField(
                            clauseBuilderQuestion.Variable,
                            clauseBuilderQuestion.Question,
                            1));
                    }
                }
            }

            return results;
        }

        /// <summary>
        /// Copies each saved value onto the question of the same name; saved entries for questions
        /// not shown are ignored. It also restores AOSResult and SelectedEntities when those keys
        /// exist. Nothing changes when the property is missing.
        /// </summary>
        private void LoadConditionalDataFieldAnswers(ObservableCollection<ConditionalDataField> questions, ObservableCollection<IntegerConditionalDataField> integerQuestions)
        {
            var answersJson = DocumentPropertyUtil.ReadLongProperty(DATA_FILL_ANSWERS_PROPERTY_NAME, document);
            if (answersJson != null)
            {
                var jsonObject = JObject.Parse(answersJson);
                if (jsonObject.TryGetValue(CONDITIONAL_DATA_FIELD_KEY, out var serializedConditionalDataFields))
                {
                    foreach (var serializedConditionalDataField in serializedConditionalDataFields)
                    {
                        var conditionalDataField = serializedConditionalDataField.ToObject<ConditionalDataField>();
                        var matchingQuestion = questions?.FirstOrDefault(question => question.Name == conditionalDataField.Name);
                        if (matchingQuestion != null)
                        {
                            matchingQuestion.Value = conditionalDataField.Value;
                        }
                    }
                }
                if (jsonObject.TryGetValue(INTEGER_CONDITIONAL_DATA_FIELD_KEY, out var serializedIntegerConditionalDataFields))
                {
                    foreach (var serializedIntegerConditionalDataField in serializedIntegerConditionalDataFields)
                    {
                        var integerConditionalDataField = serializedIntegerConditionalDataField.ToObject<IntegerConditionalDataField>();
                        var matchingIntegerQuestion = integerQuestions?.FirstOrDefault(question => question.Name == integerConditionalDataField.Name);
                        if (matchingIntegerQuestion != null)
                        {
                            matchingIntegerQuestion.Value = integerConditionalDataField.Value;
                        }
                    }
                }

                if (jsonObject.TryGetValue(AOS_DIALOG_RESULT_KEY, out var aosResult))
                {
                    AOSResult = aosResult.ToObject<AOSDialogResult>();
                }

                if (jsonObject.TryGetValue(SELECTED_ENTITIES_RESULT_KEY, out var selectedEntities))
                {
                    SelectedEntities = selectedEntities.ToObject<List<SelectedEntityModel>>();
                }
            }
        }
        /// <summary>
        /// Gathers ids from three sources: singular/plural codes in control titles, list codes in
        /// list-control titles, and names of bookmarks starting with "WordDAIntegerRB". With
        /// onlyUnanswered, answered controls are skipped, but bookmarks are always included.
        /// </summary>
        private List<string> GetUsedIntegerQuestionIds(bool onlyUnanswered = false)
        {
            var dataControls = new List<string>();

            // Get integer conditional datafill control ids
            var integerConditionalControls = GetControlsWithTag("WordDAIntQuestionSingularPlural");
            foreach (var integerConditionalControl in integerConditionalControls)
            {
                if (onlyUnanswered && IsContentControlAnswered(integerConditionalControl))
                    continue;
                dataControls.Add(integerConditionalControl.Title);
            }

            var conditionalQuestionIds = new List<string>();
            foreach (var text in dataControls)
            {
                // The first id is read from index 1, just after a leading "[". Each later id
                // starts after the next "[" following the marker. Example:
                // "[N~DBSP;child|children] have [M~DBSP;a|b]" yields "N" and then "M".
                int startIndex = 1;
                int findIndex = text.IndexOf(DATA_FIELD_SINGULAR_PLURAL_ANSWER_PREFIX);

                while (findIndex >= 0)
                {
                    string id = text.Substring(startIndex, findIndex - startIndex);

                    startIndex = text.IndexOf("[", findIndex) + 1;
                    findIndex = text.IndexOf(DATA_FIELD_SINGULAR_PLURAL_ANSWER_PREFIX, findIndex + 1);

                    if (!conditionalQuestionIds.Contains(id))
                    {
                        conditionalQuestionIds.Add(id);
                    }
                }
            }

            dataControls.Clear();

            // Get list integer datafill control ids
            var listIntegerConditionalControls = GetControlsWithTag("WordDAIntQuestionList").Union(GetControlsWithTag("WordDAIntQuestionListAlwaysAll"));
            foreach (var listIntegerConditionalControl in listIntegerConditionalControls)
            {
                if (onlyUnanswered && IsContentControlAnswered(listIntegerConditionalControl))
                    continue;
                dataControls.Add(listIntegerConditionalControl.Title);
            }

            foreach (var text in dataControls)
            {
                // List titles can have text before the code, so the first id starts after the
                // first "[": "Child [K~DBNRef]" yields "K".
                int startIndex = text.IndexOf("[") + 1;
                int findIndex = text.IndexOf(DATA_FIELD_LIST_ANSWER_PREFIX);

                while (findIndex >= 0)
                {
                    string id = text.Substring(startIndex, findIndex - startIndex);

                    startIndex = text.IndexOf("[", findIndex) + 1;
                    findIndex = text.IndexOf(DATA_FIELD_LIST_ANSWER_PREFIX, findIndex + 1);

                    if (!conditionalQuestionIds.Contains(id))
                    {
                        conditionalQuestionIds.Add(id);
                    }
                }
            }

            // Get integer RB ids
            foreach (Bookmark bookmark in document.Bookmarks)
            {
                if (bookmark.Name.StartsWith("WordDAIntegerRB"))
                {
                    // The id starts one character past the prefix and ends at "___":
                    // "WordDAIntegerRB_Kids___1" yields "Kids".
                    int prefixIndex = "WordDAIntegerRB".Length + 1;
                    int questionIdEndIndex = bookmark.Name.IndexOf("___", prefixIndex);
                    if (questionIdEndIndex > 0)
                    {
                        conditionalQuestionIds.Add(bookmark.Name.Substring(prefixIndex, questionIdEndIndex - prefixIndex));
                    }
                }
            }

            return conditionalQuestionIds;
        }

        /// <summary>
        /// Collects ids from AskRef codes in WordDAQuestion control titles, skipping answered
        /// controls when asked. It also takes the ids of every RTF ask control, read as the text
        /// before the last "#". Each id is listed once.
        /// </summary>
        private List<string> GetUsedQuestionIds(bool onlyUnanswered = false)
        {
            var dataControls = new List<string>();

            var controls = GetControlsWithTag(DATA_FIELD_CODE_CONTROL_TAG);
            foreach (var control in controls)
            {
                if (onlyUnanswered && IsContentControlAnswered(control))
                    continue;

                dataControls.Add(control.Title);
            }

            var conditionalQuestionIds = new List<string>();
            foreach (var text in dataControls)
            {
                // Example: "[Q1~AskRef;Yes|No] or [Q2~AskRef;a|b]" yields "Q1" and then "Q2".
                int startIndex = 1;
                int findIndex = text.IndexOf(DATA_FIELD_CODE_ANSWER_PREFIX);

                while (findIndex >= 0)
                {
                    string id = text.Substring(startIndex, findIndex - startIndex);

                    startIndex = text.IndexOf("[", findIndex) + 1;
                    findIndex = text.IndexOf(DATA_FIELD_CODE_ANSWER_PREFIX, findIndex + 1);

                    if (!conditionalQuestionIds.Contains(id))
                    {
                        conditionalQuestionIds.Add(id);
                    }
                }
            }

            var rtfAskControls = new List<string>();

            var rtfControls = GetControlsWithTag("LX-WORDDA-ASK-RTF");
            foreach (var control in rtfControls)
            {
                rtfAskControls.Add(control.Title);
            }

            foreach (var text in rtfAskControls)
            {
                // hashIndex above 0 requires at least one character before the "#": "Q7#2" yields
                // "Q7", while "#2" yields nothing.
                var hashIndex = text.LastIndexOf("#");
                if (hashIndex > 0)
                {
                    var id = text.Substring(0, hashIndex);
                    if (!conditionalQuestionIds.Contains(id))
                    {
                        conditionalQuestionIds.Add(id);
                    }
                }
            }

            return conditionalQuestionIds;
        }

        /// <summary>
        /// A control counts as answered when its text is non-empty and differs from its Title.
        /// </summary>
        private bool IsContentControlAnswered(ContentControl control)
        {
            try
            {
                return control.Title != control.Range.Text
                            && !String.IsNullOrEmpty(control.Range.Text);
            }
            catch (Exception)
            {
                // if the content control is completely empty if will throw
                // we can consider it unanswered
                return true;
            }

        }

        /// <summary>
        /// Returns a new list on each call, so callers can append other tags' controls to it.
        /// </summary>
        private List<ContentControl> GetControlsWithTag(string tag)
        {
            return DocumentUtils.GetAllContentControls(document, tag).ToList();
        }

        /// <summary>
        /// Answers are saved first, so they survive even when the method stops for an unanswered
        /// question. While questions show, integer codes are resolved before AskRef codes and then
        /// ShowingQuestions is cleared. Data fields, dropdowns, prompts and special characters are
        /// written only on a click made with the questions hidden. The matter and lawyer filling
        /// runs on every completed click for non-Inform documents, and focus then returns to the
        /// document.
        /// </summary>
        public void OnUpdateButtonClick()
        {
            SaveDataFillStateAsDocumentProperty();

            // Every AskRef question needs a selection; otherwise the dialog is shown and nothing
            // is written. Integer questions are not checked.
            if (DataFillViewModel.ShowingQuestions && UsesConditionalFields && AnyUnansweredQuestions())
            {
                (new VelvirenInformationWindow(
                    LanguageManager.GetTranslation(966, "Please select an answer for the question"),
                    LanguageManager.GetTranslation(967, "Select an Answer"),
                WordDefaultIconType.Information, false)).ShowDialog();
                return;
            }
            else
            {
                if (DataFillViewModel.ShowingQuestions && UsesConditionalFields)
                    InsertIntegerConditionalDataFields();

                if (DataFillViewModel.ShowingQuestions == false)
                {
                    InsertSimpleDataFields();
                    InsertDropdownFields();
                }

                if (DataFillViewModel.ShowingQuestions && UsesConditionalFields)
                    InsertConditionalDataFields();

                if (DataFillViewModel.ShowingQuestions == false)
                {
                    if (UsesPromptFields)
                        InsertPromptFields();
                    if (UsesChevronFields || UsesSquareBracketsFields)
                        InsertSpecialCharacterFields();
                }

                if (DataFillViewModel.ShowingQuestions)
                    DataFillViewModel.ShowingQuestions = false;

                #region INFORM        
                if (!InformUtils.IsDocumentInformType(document))
                {
                    bool useOur = false;
                    // Matter master placeholders are filled only when a matter was loaded or
                    // matter master controls were written before. The entity selection it returns
                    // is kept for the next save.
                    if (hasMatterMasterLoaded)
                    {
                        InformOptions informOptions = InformOptionsDialog.GetOptions();
                        SelectedEntities = 
                            MatterMasterPaneUtils.FillMatterMasterPlaceholders(document, 
                            true, informOptions, "LS#:",
                            SelectedEntities);

                        if (AOSResult != null)
                            InformDialog.FillAOSPlaceholders(document, AOSResult);

                        useOur = MatterMasterPaneUtils.FillInformLawyerFields(document);
                    }
                    // Author-based lawyers are filled only when FillInformLawyerFields returned
                    // false and a parent supplying Authors exists.
                    if (!useOur && parentRefreshData != null)
                    {
                        InformDialog.FillOurLawyersWithAuthors(document, parentRefreshData.Authors);
                    }
                }
                #endregion
            }

            ThisAddIn.Instance.Application.ActiveDocument.Activate();
            ThisAddIn.Instance.Application.ActiveDocument.ActiveWindow.SetFocus();
        }

        /// <summary>
        /// Hidden text is shown while the controls are rewritten, and the earlier setting is
        /// restored afterwards. Parent controls get the first-level value and child controls the
        /// second-level value of multi-level fields, matched on trimmed Title. Deleted and untitled
        /// controls are skipped. An empty value goes through SpaceIfEmpty and a null value becomes
        /// " ".
        /// </summary>
        private void InsertDropdownFields()
        {
            bool hadShowTracking = ThisAddIn.Instance.Application.ActiveWindow.View.ShowHiddenText;
            ThisAddIn.Instance.Application.ActiveWindow.View.ShowHiddenText = true;

            var parentControlsIdToValueDictionary = new Dictionary<string, string>();
            var childControlsIdToValueDictionary = new Dictionary<string, string>();

            foreach (var item in DataFillViewModel.DropdownFields)
            {
                // Dictionary.Add throws on a repeated Id; GetDropdownFields builds one field per
                // Id.
                parentControlsIdToValueDictionary.Add(item.Id, item.FirstLevelValue);
                if (item.IsMultiLevel)
                    childControlsIdToValueDictionary.Add(item.Id, item.SecondLevelValue);
            }

            foreach (ContentControl control in GetControlsWithTag("LX-PARENT-DROPDOWN"))
            {
                if (control.Title != null && !control.IsContentControlDeleted() && parentControlsIdToValueDictionary.ContainsKey(control.Title.Trim()))
                    BaseUtils.UpdateContentControl(control, ConvertNewLinesToManualReturn(parentControlsIdToValueDictionary[control.Title.Trim()])?.SpaceIfEmpty() ?? " ");
            }

            foreach (ContentControl control in GetControlsWithTag("LX-CHILD-DROPDOWN"))
            {
                if (control.Title != null && !control.IsContentControlDeleted() && childControlsIdToValueDictionary.ContainsKey(control.Title.Trim()))
                    BaseUtils.UpdateContentControl(control, ConvertNewLinesToManualReturn(childControlsIdToValueDictionary[control.Title.Trim()])?.SpaceIfEmpty() ?? " ");
            }

            ThisAddIn.Instance.Application.ActiveWindow.View.ShowHiddenText = hadShowTracking;
        }

        /// <summary>
        /// A question counts as unanswered when no combo box with its name as Uid exists, or
        /// nothing is selected in it.
        /// </summary>
        private bool AnyUnansweredQuestions()
        {
            foreach (var question in DataFillViewModel.Questions)
            {
                if (GetConditionalFieldResultDropDownPosition(question.Name) == null)
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Writes each non-blank answer into every range stored for its name, after turning line
        /// breaks into manual line breaks. A blank answer leaves the prompt text in place. The
        /// other-lawyers prompt is expanded into one block per lawyer instead.
        /// </summary>
        private void InsertPromptFields()
        {
            if (promptRanges != null)
            {
                foreach (var promptField in DataFillViewModel.PromptAndSpecialCharacterFields)
                {
                    var dataValue = promptField.Value;
                    if (string.IsNullOrWhiteSpace(dataValue))
                        continue;

                    if (promptRanges.TryGetValue(promptField.Name, out var prompts))
                    {
                        //mark the other lawyers chunk block, this is special
                        foreach (var prompt in prompts)
                        {
                            if (promptField.Name == "name, address of other lawyers")
                                InsertOtherLawyersBlock(prompt, dataValue);
                            else
                            {
                                prompt.Text = ConvertNewLinesToManualReturn(dataValue);
                            }
                        }
                    }
                }
            }
        }

        private void InsertOtherLawyersBlock(Range range, string dataValue)
        {
            //take the block of text specified by user and create the list of lawyers using "Lawyer(s)" as the separator
            //if the block was already filled before, delete the old text and rebuild the base block
            if (range.Text != "«name, address of other lawyers»")
            {
                range = DeleteOldLawyersBlock(range);
            }

            //Break the text block into as many pieces as specified
            //a piece starting with "Lawyer(s)" belongs to the previous lawyer
            var strings = dataValue.Split(new string[] { "\r\r", "\n\n", "\r\n\r\n", "\v\v" }, StringSplitOptions.RemoveEmptyEntries);

            // The pattern matches pieces that begin, after optional spaces, with "Lawyer",
            // "Lawyers" or "Lawyer(s)", with case respected. Example: pieces "A Co.", "Lawyer X",
            // "B Co." give two entries, the first being "A Co." joined to "Lawyer X" by two manual
            // breaks.
            var pat = @"^\s*Lawyer\s*\(?\s*s?\s*\)?";

            var l = new List<string>();
            foreach (var s in strings)
            {
                if (Regex.IsMatch(s, pat) && l.Count > 0)
                {
                    l[l.Count - 1] = l[l.Count - 1] + "\v\v" + s;
                }
                else
                    l.Add(s);
            }
            strings = l.ToArray();

            //Prompt main block to be repeatable and add the original prompt block
            var oldPromptBlock = range.Paragraphs.First.Range;

            // lrs starts with the original paragraph, and one copy is added per extra entry. With
            // three entries, two copies are inserted one after another, each beginning with "AND
            // ".
            var lrs = new List<Range>() { oldPromptBlock };
            var clonedPromptBlock = oldPromptBlock.Duplicate;
            clonedPromptBlock.Collapse(WdCollapseDirection.wdCollapseEnd);
            for (int i = 1; i < strings.Length; i++)
            {
                clonedPromptBlock.FormattedText = oldPromptBlock.FormattedText;
                var inserterPoint = clonedPromptBlock.Duplicate;
                inserterPoint.Collapse(WdCollapseDirection.wdCollapseStart);
                inserterPoint.Text = "AND ";
                lrs.Add(clonedPromptBlock.Duplicate);
                clonedPromptBlock.Collapse(WdCollapseDirection.wdCollapseEnd);
            }

            //assign each lawyer to its prompt inside the block
            int stringCounter = 0;
            // Each block receives the entry with the same index. A block without an other-lawyers
            // range is left unchanged but still uses up its entry.
            foreach (var cR in lrs)
            {
                var otherLawyerRange = MatterMasterPaneUtils.GetOtherLawyersRange(cR);
                if (otherLawyerRange != null)
                {
                    otherLawyerRange.Text = ConvertNewLinesToManualReturn(strings[stringCounter]);
                }
                stringCounter++;
            }
        }

        /// <summary>
        /// Extends the range across the following paragraphs that start with "AND TO" in any case,
        /// stopping before the last paragraph mark. It then replaces everything with the bare
        /// placeholder, so InsertOtherLawyersBlock rebuilds from a single block.
        /// </summary>
        private Range DeleteOldLawyersBlock(Range range)
        {
            var p = range.Paragraphs.First; //working off this style: [PROMPT] AND TO [PROMPT] AND TO [PROMPT]
            while (p.Next() != null && p.Next().Range?.Text?.ToUpper().StartsWith("AND TO") == true)
            {
                p = p.Next();
            }

            range.End = p.Range.End - 1;

            range.Text = "«name, address of other lawyers»";

            return range;
        }

        /// <summary>
        /// Works like InsertPromptFields but uses specialCharacterRanges. Because those ranges
        /// include the delimiters, the chevrons or brackets are replaced along with the text.
        /// </summary>
        private void InsertSpecialCharacterFields()
        {
            if (specialCharacterRanges != null)
            {
                foreach (var specialCharacter in DataFillViewModel.PromptAndSpecialCharacterFields)
                {
                    var dataValue = specialCharacter.Value;
                    if (string.IsNullOrWhiteSpace(dataValue))
                        continue;

                    if (specialCharacterRanges.TryGetValue(specialCharacter.Name, out var prompts))
                    {
                        foreach (var prompt in prompts)
                        {
                            if (specialCharacter.Name == "name, address of other lawyers")
                                InsertOtherLawyersBlock(prompt, dataValue);
                            else
                            {
                                prompt.Text = ConvertNewLinesToManualReturn(dataValue);
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Converts CRLF first so it becomes one break rather than two. "a\r\nb\nc" gives
        /// "a\vb\vc", \v being Word's manual line break. A null value stays null.
        /// </summary>
        private string ConvertNewLinesToManualReturn(string dataValue)
        {
            if (dataValue == null)
                return null;
            return dataValue.Replace("\r\n", "\v").Replace("\r", "\v").Replace("\n", "\v");
        }

        /// <summary>
        /// Builds a name-to-value map, reformatting Date values with the default date format and
        /// date culture. Then it gathers the same control set GetDataFieldTitles scans and writes
        /// each live control whose Title is in the map. With no matter loaded, matter master
        /// controls are included, after MergeSSOC when a short style of cause control exists.
        /// </summary>
        private void InsertSimpleDataFields()
        {
            bool hadShowTracking = ThisAddIn.Instance.Application.ActiveWindow.View.ShowHiddenText;
            ThisAddIn.Instance.Application.ActiveWindow.View.ShowHiddenText = true;

            var dataFieldIdToDataValueDictionary = new Dictionary<string, string>();
            foreach (var item in DataFillViewModel.DataFields)
            {
                string newValue = item.Value;
                if (item.Type == DataFieldType.Date)
                {
                    // Reformat the date to the default date format if the control is of type "Date"
                    DateTime originalDateTime;
                    // TryParse leaves DateTime.MinValue when parsing fails, so unparseable date
                    // text is written unchanged.
                    DateTime.TryParse(item.Value, CultureInfo.InvariantCulture, DateTimeStyles.None, out originalDateTime);
                    if (originalDateTime != DateTime.MinValue)
                    {
                        string format = Utils.GetDefaultDateFormat();
                        newValue = originalDateTime.ToString(format, CultureInfo.CreateSpecificCulture(MLanguageUtil.GetResource(MLanguageResourceEnum.DateCultureID)));
                    }
                }
                // Dictionary.Add throws on a repeated name; the scans keep one field per Title.
                dataFieldIdToDataValueDictionary.Add(item.Name, newValue);
            }

            var controls = GetControlsWithTag("WordDA");
            controls.AddRange(GetControlsWithTag("WordDA-HWE"));
            controls.AddRange(GetControlsWithTag("WordDAMultiLine"));
            InformOptions informOptions = InformOptionsDialog.GetOptions();
            if (includeInformLawyerTags)
                controls.AddRange(GetControlsWithTag("LX-INFORMLAWYER"));
            if (includeInformAOSTag)
                controls.AddRange(GetControlsWithTag("LX-INFORM-AOS"));
            controls.AddRange(document.GetAllContentControls().Where(x => x.Type == WdContentControlType.wdContentControlDate));

            if (!MatterMasterPaneUtils.HasMatterMasterMatterLoaded)
            {
                List<ContentControl> matterMasterControls = GetControlsWithTag(MatterMasterPaneUtils.MATTER_MASTER_TAG);


                if (matterMasterControls.Where(x => x.Title?.ToLower() == "shortstyleofcause").Any())
                {
                    MatterMasterPaneUtils.document = document;
                    matterMasterControls = MatterMasterPaneUtils.MergeSSOC(matterMasterControls, dataFieldIdToDataValueDictionary["ShortStyleOfCause"], (InformOptionsDialog.GetOptions()?.UseShortStyleOfCause ?? false));
                }

                controls.AddRange(matterMasterControls);
                hasMatterMasterLoaded = true;
            }

            foreach (ContentControl control in controls)
            {
                if (control.Title != null && !control.IsContentControlDeleted() && dataFieldIdToDataValueDictionary.ContainsKey(control.Title))
                {
                    if (control.Title.Equals("CourtName", StringComparison.OrdinalIgnoreCase))
                    {
                        MatterMasterPaneUtils.InsertCourtName(control, dataFieldIdToDataValueDictionary[control.Title]);
                    }
                    else
                    {
                        // Write the date in the user's short date format if the control is of type "Date"
                        if (control.Type == WdContentControlType.wdContentControlDate
                            && DateTime.TryParseExact(dataFieldIdToDataValueDictionary[control.Title], Utils.GetDefaultDateFormat(), CultureInfo.CreateSpecificCulture(MLanguageUtil.GetResource(MLanguageResourceEnum.DateCultureID)), DateTimeStyles.None, out DateTime originalDateTime))
                        {
                            if (MLanguageUtil.GetResource(MLanguageResourceEnum.DateCultureID) != MLanguageUtil.GetResource(MLanguageResourceEnum.DateCultureID, Microsoft.Office.Core.MsoLanguageID.msoLanguageIDEnglishCanadian))
                            {
                                //if the date culture is not English (Canada), the locale of the control
                                //has to match the language of the document
                                control.DateDisplayLocale = (WdLanguageID)MLanguageUtil.GetDocumentLanguage(document);
                            }

                            // The written date follows the user's Windows short-date pattern from
                            // the registry with the installed UI culture, not the default format
                            // used to parse it. A value that did not parse falls through to plain
                            // text writing.
                            var shortDatePattern = Microsoft.Win32.Registry.GetValue(@"HKEY_CURRENT_USER\Control Panel\International", "sShortDate", null) as string;
                            var formattedDate = originalDateTime.ToString(shortDatePattern, CultureInfo.InstalledUICulture);
                            BaseUtils.UpdateContentControl(control, formattedDate);
                        }
                        else
                        {
                            bool shouldSkip = false;

                            // For WordDA-HWE controls, an empty value writes a space and hides the
                            // control's text, since Word uses -1 for true. A non-empty value
                            // unhides it when its line is not hidden or holds nothing else.
                            if (control.Tag == "WordDA-HWE")
                            {
                                Range controlLine = BaseUtils.GetLineOfRange(control.Range);
                                if (String.IsNullOrEmpty(dataFieldIdToDataValueDictionary[control.Title]))
                                {
                                    BaseUtils.UpdateContentControl(control, " ");
                                    control.Range.Font.Hidden = -1;
                                    shouldSkip = true;
                                }
                                else if (controlLine.Font.Hidden != -1 || LineContainsOnlyContentControl(controlLine, control))
                                {
                                    control.Range.Font.Hidden = 0;
                                }
                            }

                            if (!shouldSkip)
                            {
                                BaseUtils.UpdateContentControl(control, ConvertNewLinesToManualReturn(dataFieldIdToDataValueDictionary[control.Title])?.SpaceIfEmpty() ?? " ");
                            }
                        }
                    }


                    // The matter lawyer name is bold only when LawyerNameBoldface is true. The
                    // email is filled and hidden unless IncludeEmailAddress is true.
                    if (control.Tag == MatterMasterPaneUtils.MATTER_MASTER_TAG)
                    {
                        if (control.Title == "MatterLawyerName")
                        {
                            control.Range.Font.Bold = informOptions.LawyerNameBoldface == true ? -1 : 0;
                        }

                        if (control.Title == "MatterLawyerEmail")
                        {
                            PaneUtils.FillAndHide(control, dataFieldIdToDataValueDictionary[control.Title], informOptions.IncludeEmailAddress != true);
                        }
                    }
                }
            }

            ThisAddIn.Instance.Application.ActiveWindow.View.ShowHiddenText = hadShowTracking;
        }

        /// <summary>
        /// Starts as true. It checks the text between the line start and the control start, using a
        /// collapsed copy of the line range widened by that many characters; line start 100 and
        /// control start 104 give four characters to test. The part after the control is checked
        /// next.
        /// </summary>
        bool LineContainsOnlyContentControl(Range lineRange, ContentControl control)
        {
            bool result = true;
            int lineStart = lineRange.Start,
            controlStart = control.Range.Start;
            if (lineStart < controlStart)
            {
                var tempRange = lineRange.Duplicate;
                object collapseStart = WdCollapseDirection.wdCollapseStart;
                tempRange.Collapse(ref collapseStart);
                object character = WdUnits.wdCharacter;
                object missingPart = controlStart - lineStart;
                tempRange.MoveEnd(ref character, ref missingPart);
                result = String.IsNullOrWhiteSpace(tempRange.Text);
            }

            int lineEnd = lineRange.End,
                controlEnd = control.Range.End;
            if (controlEnd < lineEnd)
            {
                var tempRange = lineRange.Duplicate;
                var tempRange2 = tempRange;
                object collapseStart = WdCollapseDirection.wdCollapseEnd;
                tempRange2.Collapse(ref collapseStart);
                var tempRange3 = tempRange;
                object character = WdUnits.wdCharacter;
                object missingPart = controlEnd - lineEnd;
                tempRange3.MoveStart(ref character, ref missingPart);
                result = result && String.IsNullOrWhiteSpace(tempRange.Text);
            }

            return result;
        }

        /// <summary>
        /// Maps question names to selected positions; unselected questions are left out. A code
        /// control is rewritten only when the question owning its first "|", the last AskRef before
        /// it, is in the map. Example: "[Q1~AskRef;Yes [Q2~AskRef;x|y]|No]" with Q2=2 and Q1=1
        /// becomes "[Q1~AskRef;Yes y|No]" and then "Yes y". RTF ask controls are handled at the
        /// end.
        /// </summary>
        private void InsertConditionalDataFields()
        {
            var conditionalDataFieldContentDictionary = new Dictionary<string, int>();
            foreach (var item in DataFillViewModel.Questions)
            {
                var position = GetConditionalFieldResultDropDownPosition(item.Name);
                if (position != null)
                    conditionalDataFieldContentDictionary.Add(item.Name, position.GetValueOrDefault());
            }

            var controls = GetControlsWithTag(DATA_FIELD_CODE_CONTROL_TAG);
            foreach (ContentControl control in controls)
            {
                if (control.IsContentControlDeleted())
                    continue;

                var text = control.Title;
                if (conditionalDataFieldContentDictionary.ContainsKey(GetConditionalDataFieldQuestionId(text)))
                {
                    var findIndices = GetConditionalDataFieldAskRefIndices(control.Title);
                    // Each pass replaces exactly one leaf and then rescans the changed text,
                    // because every replacement shifts the later indices. The loop ends when no
                    // ask prefix is left or no code can be resolved. An answer that cannot be
                    // applied leaves its code in place.
                    while (findIndices.Count > 0)
                    {
                        var previousText = text;
                        foreach (var findIndex in findIndices)
                        {
                            if (IsConditionalDataFieldAskRefALeaf(findIndex, text) == false)
                                continue;
                            text = ReplaceConditionalDataField(findIndex, text, conditionalDataFieldContentDictionary);
                            if (text != previousText)
                                break;
                        }
                        if (text == previousText)
                            break;
                        findIndices = GetConditionalDataFieldAskRefIndices(text);
                    }

                    BaseUtils.UpdateContentControl(control, text);
                }
            }

            InsertRTFAskQuestions(conditionalDataFieldContentDictionary);
        }

        /// <summary>
        /// RB bookmarks go first because they copy content and create list controls. Controls they
        /// used up are dropped and those found in copies are added. Remaining list controls then
        /// get numbered lists, and singular/plural codes are resolved innermost first like AskRef
        /// codes. An empty result is written as U+200C, a zero-width non-joiner, so the control
        /// never gets an empty string.
        /// </summary>
        private void InsertIntegerConditionalDataFields()
        {
            var conditionalDataFieldContentDictionary = new Dictionary<string, int>();
            foreach (var item in DataFillViewModel.IntegerQuestions)
            {
                conditionalDataFieldContentDictionary.Add(item.Name, item.Value);
            }

            var listContentControls = GetControlsWithTag("WordDAIntQuestionList")
                                        .Union(GetControlsWithTag("WordDAIntQuestionListAlwaysAll")).ToList();

            var rbs = FindRBs(document);

            var rbResult = FillRBs(rbs, listContentControls, conditionalDataFieldContentDictionary);

            foreach (var control in rbResult.Key)
            {
                listContentControls.Remove(control);
            }

            foreach (var control in rbResult.Value)
            {
                listContentControls.Add(control);
            }

            foreach (var control in listContentControls)
            {
                if (control.IsContentControlDeleted())
                    continue;

                var id = GetIdOfListDataField(control);
                int resultNr;
                if (id != null && conditionalDataFieldContentDictionary.TryGetValue(id, out resultNr))
                {
                    FillListDataFill(control, resultNr);
                }
            }

            foreach (ContentControl control in GetControlsWithTag("WordDAIntQuestionSingularPlural"))
            {
                if (control.IsContentControlDeleted())
                    continue;

                var text = control.Title;
                if (conditionalDataFieldContentDictionary.ContainsKey(GetIntegerConditionalDataFieldQuestionId(text)))
                {
                    var findIndices = GetIntegerConditionalDataFieldAskRefIndices(control.Title);
                    while (findIndices.Count > 0)
                    {
                        var previousText = text;
                        foreach (var findIndex in findIndices)
                        {
                            if (IsIntegerConditionalDataFieldAskRefALeaf(findIndex, text) == false)
                                continue;
                            text = ReplaceIntegerConditionalDataField(findIndex, text, conditionalDataFieldContentDictionary);
                            if (text != previousText)
                                break;
                        }
                        if (text == previousText)
                            break;
                        findIndices = GetIntegerConditionalDataFieldAskRefIndices(text);
                    }
                    BaseUtils.UpdateContentControl(control, String.IsNullOrEmpty(text) ? "\u200C" : text);
                }
            }
        }

        /// <summary>
        /// Returns the controls whose range lies inside the bookmark's range. A control whose range
        /// cannot be read is skipped. The method is static and keeps no state.
        /// </summary>
        public static List<ContentControl> FindContentControlsInBookMark(Bookmark bookmark, List<ContentControl> contentControls)
        {
            var listControls = new List<ContentControl>();

            foreach (var item in contentControls)
            {
                try
                {
                    if (item.Range.InRange(bookmark.Range))
                    {
                        listControls.Add(item);
                    }
                }
                catch (Exception)
                {
                    //range contains errors/corruption
                }
            }

            return listControls;
        }

        /// <summary>
        /// Processes each RB bookmark whose id has a value. A value of 0 deletes the bookmark's
        /// range and the bookmark, and marks its list controls as used. For n above 1, the range
        /// goes through the clipboard and is pasted n-1 times after itself, replacing clipboard
        /// contents. In the whole span, matching list controls get one number each, while other
        /// list controls are returned as Value to be filled normally.
        /// </summary>
        private KeyValuePair<List<ContentControl>, List<ContentControl>> FillRBs(List<Bookmark> rbs, List<ContentControl> listContentControls, Dictionary<string, int> valuesDictionary)
        {

            var result = new KeyValuePair<List<ContentControl>, List<ContentControl>>(new List<ContentControl>(), new List<ContentControl>());

            foreach (var rb in rbs)
            {
                try
                {
                    // Reading Name throws for a bookmark that no longer exists, and such a
                    // bookmark is skipped.
                    string z = rb.Name;
                }
                catch (Exception)
                {
                    continue;
                }
                var rbControls = FindContentControlsInBookMark(rb, listContentControls).ToList();

                var prefixIndex = "WordDAIntegerRB".Length + 1;
                var questionIdEndIndex = rb.Name.IndexOf("___", prefixIndex);
                if (questionIdEndIndex > 0)
                {
                    string id = rb.Name.Substring(prefixIndex, questionIdEndIndex - prefixIndex);
                    int value;
                    if (valuesDictionary.TryGetValue(id, out value))
                    {
                        if (value == 0)
                        {
                            rb.Range.Delete();
                            rb.Delete();

                            result.Key.AddRange(rbControls);
                            continue;
                        }

                        var rbRange = rb.Range;

                        if (value > 1)
                        {
                            for (int i = 1; i < value; i++)
                            {
                                try
                                {
                                    rbRange.Copy();
                                    var dupRange = rbRange.Duplicate;
                                    dupRange.Collapse(WdCollapseDirection.wdCollapseEnd);
                                    dupRange.Paste();

                                    rbRange = dupRange;
                                }
                                catch (Exception)
                                {
                                    // in some situations the last character is not pasted and crashes
                                }

                            }
                        }



                        var rbListControls = new List<ContentControl>();
                        var rbOrderedListControls = new List<ContentControl>();
                        // The span runs from the bookmark's start to the end of the last pasted
                        // copy, so it covers the original and all copies.
                        foreach (ContentControl cc in rb.Range.Document.Range(rb.Range.Start, rbRange.End).ContentControls)
                        {
                            if (cc.Tag == "WordDAIntQuestionList")
                            {
                                if (GetIdOfListDataField(cc) == id)
                                {
                                    rbListControls.Add(cc);
                                }
                                else
                                {
                                    rbOrderedListControls.Add(cc);
                                }

                            }
                            else if (cc.Tag == "WordDAIntQuestionListAlwaysAll")
                            {
                                rbOrderedListControls.Add(cc);
                            }
                        }
                        rb.Delete();

                        // Example: two matching list controls per copy and a value of 3 give six
                        // controls and a perResultCount of 2. They are numbered 1, 1, 2, 2, 3, 3.
                        var perResultCount = rbListControls.Count / value;
                        var currentCounter = 0;
                        foreach (var item in rbListControls)
                        {
                            var resultNr = currentCounter / perResultCount + 1;
                            FillListDataFillIncremental(item, resultNr);
                            // Delete(false) removes the control wrapper and keeps the number just
                            // written.
                            item.Delete(false);
                            currentCounter++;
                        }

                        result.Key.AddRange(rbListControls);

                        result.Value.AddRange(rbOrderedListControls);
                    }
                }
            }

            return result;
        }

        /// <summary>
        /// Returns the text between the first "[" and the first "~DBNRef", or null for a null title
        /// or a title without the marker. The loop always returns on its first pass.
        /// </summary>
        private string GetIdOfListDataField(ContentControl cc)
        {
            var text = cc.Title;
            if (text != null)
            {
                int startIndex = text.IndexOf("[") + 1;

                int findIndex = text.IndexOf(DATA_FIELD_LIST_ANSWER_PREFIX);
                while (findIndex >= 0)
                {
                    string id = text.Substring(startIndex, findIndex - startIndex);

                    return id;
                }
            }

            return null;
        }

        /// <summary>
        /// Replaces "[id~DBNRef]" in the Title with one number and writes the result: "Child
        /// [K~DBNRef]" with 2 gives "Child 2".
        /// </summary>
        private void FillListDataFillIncremental(ContentControl cc, int resultNr)
        {
            var text = cc.Title;
            var id = GetIdOfListDataField(cc);
            BaseUtils.UpdateContentControl(
                cc,
                text.Replace("[" + id + "~DBNRef]", resultNr.ToString())
            );

        }

        /// <summary>
        /// Repeats the Title once for each number from 1 to resultNr, with ", " between and " and "
        /// before the last. With 3, "Child [K~DBNRef]" gives "Child 1, Child 2 and Child 3"; 1
        /// gives "Child 1", and 0 writes empty text.
        /// </summary>
        private void FillListDataFill(ContentControl cc, int resultNr)
        {
            var text = cc.Title;
            var id = GetIdOfListDataField(cc);
            var replaceText = "";
            for (int i = 1; i < resultNr + 1; i++)
            {
                replaceText += text.Replace("[" + id + "~DBNRef]", i.ToString());
                if (i < resultNr - 1)
                {
                    replaceText += ", ";
                }
                else if (i < resultNr)
                {
                    replaceText += " and ";
                }
            }

            BaseUtils.UpdateContentControl(
                cc,
                replaceText
            );
        }

        /// <summary>
        /// Takes a snapshot list of bookmarks whose names start with "WordDAIntegerRB", compared
        /// case-sensitively. The list is fixed before FillRBs starts deleting or copying content.
        /// </summary>
        private List<Bookmark> FindRBs(Document document)
        {
            var rbs = new List<Bookmark>();
            foreach (Bookmark bookmark in document.Bookmarks)
            {
                if (bookmark.Name.StartsWith("WordDAIntegerRB"))
                {
                    rbs.Add(bookmark);
                }
            }
            return rbs;
        }

        /// <summary>
        /// Finds the first descendant ComboBox whose Uid equals the question name and whose
        /// SelectedValuePath is set. Its selected item is read as KeyValuePair&lt;int, string&gt;
        /// and the Key is returned. ReplaceConditionalDataField treats that Key as a 1-based option
        /// number. It returns null when there is no such combo box or no selection.
        /// </summary>
        private int? GetConditionalFieldResultDropDownPosition(string name)
        {
            var uiElement = DocumentUtils.Descendants<ComboBox>(this).FirstOrDefault(r => r.SelectedValuePath != null && r.Uid == name);
            if (uiElement == null)
                return null;

            return uiElement.SelectedItem != null ? ((KeyValuePair<int, string>)uiElement.SelectedItem).Key : (int?)null;
        }

        /// <summary>
        /// Handles controls titled "id#n" whose id has an answer. It looks at nested
        /// LX-WORDDA-BOOLEAN and LX-WORDDA-RTF-RESULT controls whose Title ends with n. Without
        /// "Result" controls, value 2 keeps "True Value" and any other value keeps "False Value".
        /// Otherwise the control starting "Result" plus the value plus "#" is kept. The others are
        /// deleted with their contents, and the kept control and the outer one are unwrapped.
        /// </summary>
        private void InsertRTFAskQuestions(Dictionary<string, int> conditionalDataFieldContentDictionary)
        {
            var controls = GetControlsWithTag("LX-WORDDA-ASK-RTF");
            var controlsToDelete = new List<ContentControl>();
            foreach (ContentControl control in controls)
            {
                var text = control.Title;
                if (text != null && !control.IsContentControlDeleted())
                {
                    var hashIndex = text.LastIndexOf("#");
                    if (hashIndex > 0)
                    {
                        var id = text.Substring(0, hashIndex);
                        var countIndexString = text.Substring(hashIndex + 1);
                        int value;
                        if (conditionalDataFieldContentDictionary.TryGetValue(id, out value))
                        {
                            var countControls = control.Range.ContentControls.Cast<ContentControl>().Where(x => (x.Tag == "LX-WORDDA-BOOLEAN" || x.Tag == "LX-WORDDA-RTF-RESULT") && (x.Title?.EndsWith(countIndexString) ?? false)).ToList();
                            var falseControl = countControls.Where(x => x.Title?.StartsWith("False Value") ?? false).FirstOrDefault();
                            var trueControl = countControls.Where(x => x.Title?.StartsWith("True Value") ?? false).FirstOrDefault();
                            var resultControls = countControls.Where(x => x.Title?.StartsWith("Result") ?? false).ToList();
                            List<ContentControl> controlsForIterationRemoval = new List<ContentControl>();
                            ContentControl destination = null;
                            if (resultControls.Count == 0)
                            {
                                destination = value == 2 ? trueControl : falseControl;
                                controlsForIterationRemoval.Add(value == 2 ? falseControl : trueControl);
                            }
                            else
                            {
                                destination = resultControls.Where(x => x.Title.StartsWith("Result" + value.ToString() + "#")).FirstOrDefault();
                                controlsForIterationRemoval.AddRange(resultControls.Where(x => !x.Title.StartsWith("Result" + value.ToString() + "#")));
                            }
                            try
                            {
                                //if i move a control, i can't delete the old one
                                foreach (var removalControl in controlsForIterationRemoval)
                                {
                                    removalControl?.Delete(true);
                                }

                                if (destination != null)
                                {
                                    destination.Delete(false);
                                }
                                controlsToDelete.Add(control);
                            }
                            catch (Exception)
                            {
                                //nowhere to insert
                            }
                        }
                    }
                }
            }

            // Outer controls are unwrapped in the reverse of the order they were collected. A
            // failure on one is ignored so the rest still run.
            for (int idx = controlsToDelete.Count - 1; idx >= 0; idx--)
            {
                try
                {
                    controlsToDelete[idx].Delete(false);
                }
                catch (Exception)
                {
                    //race condition
                }
            }
        }

        /// <summary>
        /// Lists every start index of "~AskRef;" from left to right. The list is rebuilt after each
        /// replacement because the indices shift.
        /// </summary>
        private List<int> GetConditionalDataFieldAskRefIndices(string conditionalDataField)
        {
            var results = new List<int>();
            var index = conditionalDataField.IndexOf(DATA_FIELD_CODE_ANSWER_PREFIX);
            while (index >= 0)
            {
                results.Add(index);
                index = conditionalDataField.IndexOf(DATA_FIELD_CODE_ANSWER_PREFIX, index + 1);
            }

            return results;
        }

        private List<int> GetIntegerConditionalDataFieldAskRefIndices(string conditionalDataField)
        {
            var results = new List<int>();
            var index = conditionalDataField.IndexOf(DATA_FIELD_SINGULAR_PLURAL_ANSWER_PREFIX);
            while (index >= 0)
            {
                results.Add(index);
                index = conditionalDataField.IndexOf(DATA_FIELD_SINGULAR_PLURAL_ANSWER_PREFIX, index + 1);
            }

            return results;
        }

        /// <summary>
        /// The options end at the first "]" after the marker, which is correct only for a leaf
        /// code; that is why callers test for a leaf first. Example: "Dear [Q1~AskRef;Sir|Madam],"
        /// with Q1=2 gives "Dear Madam,". The text is returned unchanged when the id has no answer
        /// or the position exceeds the option count.
        /// </summary>
        private string ReplaceConditionalDataField(int askRefIndex, string conditionalDataField, Dictionary<string, int> conditionalDataFieldContentDictionary)
        {
            var prefix = conditionalDataField.Substring(0, askRefIndex);
            var endAskRefIndex = conditionalDataField.IndexOf("]", askRefIndex);
            var suffix = conditionalDataField.Substring(endAskRefIndex + 1);
            var answerOptions = conditionalDataField.Substring(askRefIndex + DATA_FIELD_CODE_ANSWER_PREFIX.Length, endAskRefIndex - (askRefIndex + DATA_FIELD_CODE_ANSWER_PREFIX.Length)).Split(new[] { DATA_FIELD_CODE_ANSWER_SEPARATOR }, StringSplitOptions.None);
            var prefixOpenBracketIndex = prefix.LastIndexOf("[");
            var questionId = conditionalDataField.Substring(prefixOpenBracketIndex + 1, askRefIndex - prefixOpenBracketIndex - 1);
            int questionAnswerIndex;
            if (conditionalDataFieldContentDictionary.TryGetValue(questionId, out questionAnswerIndex) && questionAnswerIndex <= answerOptions.Length)
            {
                string replacement = answerOptions[questionAnswerIndex - 1];
                return conditionalDataField.Substring(0, prefixOpenBracketIndex) + replacement + suffix;
            }

            return conditionalDataField;
        }

        /// <summary>
        /// Chooses by count rather than by position. "[N~DBSP;child|children]" becomes "child" for
        /// 1 or less and "children" for more. An id without a value leaves the text unchanged.
        /// </summary>
        private string ReplaceIntegerConditionalDataField(int askRefIndex, string conditionalDataField, Dictionary<string, int> conditionalDataFieldContentDictionary)
        {
            var prefix = conditionalDataField.Substring(0, askRefIndex);
            var endAskRefIndex = conditionalDataField.IndexOf("]", askRefIndex);
            var suffix = conditionalDataField.Substring(endAskRefIndex + 1);
            var answerOptions = conditionalDataField.Substring(askRefIndex + DATA_FIELD_SINGULAR_PLURAL_ANSWER_PREFIX.Length, endAskRefIndex - (askRefIndex + DATA_FIELD_SINGULAR_PLURAL_ANSWER_PREFIX.Length)).Split(new[] { DATA_FIELD_CODE_ANSWER_SEPARATOR }, StringSplitOptions.None);
            var prefixOpenBracketIndex = prefix.LastIndexOf("[");
            var questionId = conditionalDataField.Substring(prefixOpenBracketIndex + 1, askRefIndex - prefixOpenBracketIndex - 1);
            int questionAnswerIndex;
            if (conditionalDataFieldContentDictionary.TryGetValue(questionId, out questionAnswerIndex))
            {
                string replacement = answerOptions[0];

                if (questionAnswerIndex > 1)
                {
                    replacement = answerOptions[1];
                }
                return conditionalDataField.Substring(0, prefixOpenBracketIndex) + replacement + suffix;
            }

            return conditionalDataField;
        }

        /// <summary>
        /// Returns the id between the last "[" and the last AskRef marker before separatorIndex.
        /// For "[Q1~AskRef;Yes|No]" the "|" is at 14, the marker at 3 and the bracket at 0, giving
        /// "Q1".
        /// </summary>
        private string GetConditionalDataFieldQuestionId(int separatorIndex, string conditionalDataField)
        {
            var prefix = conditionalDataField.Substring(0, separatorIndex);
            var askRefIndex = prefix.LastIndexOf(DATA_FIELD_CODE_ANSWER_PREFIX);
            var prefixOpenBracketIndex = prefix.LastIndexOf("[");
            return conditionalDataField.Substring(prefixOpenBracketIndex + 1, askRefIndex - prefixOpenBracketIndex - 1);
        }

        private string GetIntegerConditionalDataFieldQuestionId(int separatorIndex, string conditionalDataField)
        {
            var prefix = conditionalDataField.Substring(0, separatorIndex);
            var askRefIndex = prefix.LastIndexOf(DATA_FIELD_SINGULAR_PLURAL_ANSWER_PREFIX);
            var prefixOpenBracketIndex = prefix.LastIndexOf("[");
            return conditionalDataField.Substring(prefixOpenBracketIndex + 1, askRefIndex - prefixOpenBracketIndex - 1);
        }
        /// <summary>
        /// Uses the first "|" in the whole title, so for nested codes the id found is that of the
        /// innermost code holding that separator.
        /// </summary>
        private string GetConditionalDataFieldQuestionId(string conditionalDataFiled)
        {
            return GetConditionalDataFieldQuestionId(conditionalDataFiled.IndexOf(DATA_FIELD_CODE_ANSWER_SEPARATOR), conditionalDataFiled);
        }

        private string GetIntegerConditionalDataFieldQuestionId(string integeConditionalDataFiled)
        {
            return GetIntegerConditionalDataFieldQuestionId(integeConditionalDataFiled.IndexOf(DATA_FIELD_CODE_ANSWER_SEPARATOR), integeConditionalDataFiled);
        }

        /// <summary>
        /// A code is a leaf when no further marker appears before the next "]", meaning it holds no
        /// nested code. In "[Q1~AskRef;A [Q2~AskRef;x|y]|B]", Q2 is a leaf and Q1 is not.
        /// </summary>
        private bool IsConditionalDataFieldAskRefALeaf(int askRefIndex, string conditionalDataField)
        {
            var sub = conditionalDataField.Substring(askRefIndex + DATA_FIELD_CODE_ANSWER_PREFIX.Length);
            var findIndex = sub.IndexOf(DATA_FIELD_CODE_ANSWER_PREFIX);

            return findIndex == -1 || findIndex > sub.IndexOf("]");

        }

        private bool IsIntegerConditionalDataFieldAskRefALeaf(int askRefIndex, string conditionalDataField)
        {
            var sub = conditionalDataField.Substring(askRefIndex + DATA_FIELD_SINGULAR_PLURAL_ANSWER_PREFIX.Length);
            var findIndex = sub.IndexOf(DATA_FIELD_SINGULAR_PLURAL_ANSWER_PREFIX);

            return findIndex == -1 || findIndex > sub.IndexOf("]");

        }

        /// <summary>
        /// Writes one JSON object with the data fields, dropdowns, questions and integer questions.
        /// AOSResult and SelectedEntities are added only when set. The object is serialized as a
        /// whole, so keys not set here are absent from the stored text.
        /// </summary>
        private void SaveDataFillStateAsDocumentProperty()
        {
            var dataFillState = new JObject();
            dataFillState[SIMPLE_DATA_FIELD_KEY] = JToken.FromObject(DataFillViewModel.DataFields);
            dataFillState[DROPDOWN_FIELD_KEY] = JToken.FromObject(DataFillViewModel.DropdownFields);
            dataFillState[CONDITIONAL_DATA_FIELD_KEY] = JToken.FromObject(DataFillViewModel.Questions);
            dataFillState[INTEGER_CONDITIONAL_DATA_FIELD_KEY] = JToken.FromObject(DataFillViewModel.IntegerQuestions);
            if (AOSResult != null)
                dataFillState[AOS_DIALOG_RESULT_KEY] = JToken.FromObject(AOSResult);
            if (SelectedEntities != null)
                dataFillState[SELECTED_ENTITIES_RESULT_KEY] = JToken.FromObject(SelectedEntities);
            DocumentPropertyUtil.SaveLongProperty(DATA_FILL_ANSWERS_PROPERTY_NAME, JsonConvert.SerializeObject(dataFillState));
        }



        /// <summary>
        /// Opens the contact picker in single-selection mode. It writes the picked contact's
        /// default company, or its first company when none is the default, into CompanyTextField.
        /// OrderBy on !IsDefault puts defaults first because false sorts before true. Cancelling or
        /// picking nothing changes nothing.
        /// </summary>
        private void ButtonFindCompanyRecipients_Click(object sender, RoutedEventArgs e)
        {
            var dialog = new ImportContacts_WPF(RecipientType.Administrative, false, DataGridSelectionMode.Single);
            dialog.ShowDialog();

            if (dialog.ResultOk)
            {
                var companyInputTextBox = BaseUtils.FindChild<TextBox>(this, "CompanyTextField");
                var selectedContact = dialog.SelectedContacts.FirstOrDefault();
                if (companyInputTextBox != null && selectedContact != null)
                {
                    var primaryCompany = selectedContact.Companies.OrderBy(x => !x.IsDefault).FirstOrDefault();
                    if (primaryCompany != null)
                    {
                        companyInputTextBox.Text = primaryCompany.Name;
                    }
                }
            }
        }

        /// <summary>
        /// Same as the company button, but it writes into FirmTextField. It also shows the
        /// administrative contact list.
        /// </summary>
        private void ButtonFindFirmRecipients_Click(object sender, RoutedEventArgs e)
        {
            var dialog = new ImportContacts_WPF(RecipientType.Administrative, false, DataGridSelectionMode.Single);
            dialog.ShowDialog();

            if (dialog.ResultOk)
            {
                var companyInputTextBox = BaseUtils.FindChild<TextBox>(this, "FirmTextField");
                var selectedContact = dialog.SelectedContacts.FirstOrDefault();
                if (companyInputTextBox != null && selectedContact != null)
                {
                    var primaryCompany = selectedContact.Companies.OrderBy(x => !x.IsDefault).FirstOrDefault();
                    if (primaryCompany != null)
                    {
                        companyInputTextBox.Text = primaryCompany.Name;
                    }
                }
            }
        }

        /// <summary>
        /// Sets values on data fields and prompt or special-character fields whose names match
        /// exactly. AOSResult and SelectedEntities are replaced only when the answers carry them,
        /// and a null answers object does nothing.
        /// </summary>
        public void ApplyValues(DataFillAnswers answers)
        {
            if (answers?.Answers != null)
            {
                foreach (var answer in answers.Answers)
                {
                    foreach (var item in DataFillViewModel.DataFields)
                    {
                        if (item.Name == answer.Key)
                            item.Value = answer.Value;
                    }

                    foreach (var item in DataFillViewModel.PromptAndSpecialCharacterFields)
                    {
                        if (item.Name == answer.Key)
                            item.Value = answer.Value;
                    }
                }

                if (answers.AOSResult != null)
                    AOSResult = answers.AOSResult;


                if (answers.SelectedEntities != null)
                    SelectedEntities = answers.SelectedEntities;
            }
        }

        /// <summary>
        /// Writes "First Last" into ClientTextField, adding ", JobTitle" when the dialog shows job
        /// titles and the contact has one. The result is trimmed so a missing name part leaves no
        /// edge space.
        /// </summary>
        private void ButtonFindClientRecipients_Click(object sender, RoutedEventArgs e)
        {
            var dialog = new ImportContacts_WPF(RecipientType.Clients, false, DataGridSelectionMode.Single);
            dialog.ShowDialog();

            if (dialog.ResultOk)
            {
                var companyInputTextBox = BaseUtils.FindChild<TextBox>(this, "ClientTextField");
                var selectedContact = dialog.SelectedContacts.FirstOrDefault();
                if (companyInputTextBox != null && selectedContact != null)
                {
                    companyInputTextBox.Text = (selectedContact.FirstName + " " + selectedContact.LastName +
                        ((dialog.JobTitleVisibility == JobTitleVisibility.JobTitleVisible && !string.IsNullOrEmpty(selectedContact.JobTitle)) ? ", " + selectedContact.JobTitle : "")).Trim();
                }
            }
        }

        /// <summary>
        /// Same as the client button, but it writes into ContactTextField.
        /// </summary>
        private void ButtonFindContactRecipients_Click(object sender, RoutedEventArgs e)
        {
            var dialog = new ImportContacts_WPF(RecipientType.Clients, false, DataGridSelectionMode.Single);
            dialog.ShowDialog();

            if (dialog.ResultOk)
            {
                var companyInputTextBox = BaseUtils.FindChild<TextBox>(this, "ContactTextField");
                var selectedContact = dialog.SelectedContacts.FirstOrDefault();
                if (companyInputTextBox != null && selectedContact != null)
                {
                    companyInputTextBox.Text = (selectedContact.FirstName + " " + selectedContact.LastName +
                        ((dialog.JobTitleVisibility == JobTitleVisibility.JobTitleVisible && !string.IsNullOrEmpty(selectedContact.JobTitle)) ? ", " + selectedContact.JobTitle : "")).Trim();
                }
            }
        }

        /// <summary>
        /// Uses invariant-culture text, which includes the time. This is the same form
        /// GetDataFieldTitles produces for dates, and InsertSimpleDataFields parses it back with
        /// that culture.
        /// </summary>
        private void buttonToday_Click(object sender, RoutedEventArgs e)
        {
            (((Button)sender).DataContext as SimpleDataField).Value = DateTime.Today.ToString(CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// Prefills the dialog with the earlier result. An earlier result is kept when the dialog
        /// returns none. The value is stored with the answers on the next update click.
        /// </summary>
        private void OpenAOSDialog_Click(object sender, RoutedEventArgs e)
        {
            var aosDialog = new AOSDialog();
            if (AOSResult != null)
            {
                aosDialog.PopulateFromResult(AOSResult);
            }
            aosDialog.ShowDialog();
            if (aosDialog.Result != null)
            {
                AOSResult = aosDialog.Result;
            }
        }

        /// <summary>
        /// Rescans the document and merges the results. New fields are added, while existing ones
        /// keep their values and only take the new position; fields no longer found are not
        /// removed. Dropdowns are matched by Name here. The range dictionaries and ControlsFound
        /// are rebuilt by the scans. A one-time LayoutUpdated handler then moves the new panels
        /// once their containers exist.
        /// </summary>
        public void UpdateCustomFields()
        {
            var promptFields = GetPromptFields();
            var specialCharacterFields = GetSpecialCharacterFields();
            var dataFieldTitlesTuple = GetDataFieldTitles();

            foreach (var promptOrSpecialCharacterDataField in RemoveDuplicateFields(specialCharacterFields, promptFields, dataFieldTitlesTuple.Value))
            {
                PromptOrSpecialCharacterDataField field = DataFillViewModel.PromptAndSpecialCharacterFields.FirstOrDefault(x => x.Name == promptOrSpecialCharacterDataField.Name);
                if (field == null)
                {
                    DataFillViewModel.PromptAndSpecialCharacterFields.Add(promptOrSpecialCharacterDataField);
                }
                else
                {
                    field.OrderRangeStartPosition = promptOrSpecialCharacterDataField.OrderRangeStartPosition;
                }
            }

            foreach (var simpleDataField in dataFieldTitlesTuple.Key)
            {
                SimpleDataField field = DataFillViewModel.DataFields.FirstOrDefault(x => x.Name == simpleDataField.Name);
                if (field == null)
                {
                    DataFillViewModel.DataFields.Add(simpleDataField);
                }
                else
                {
                    field.OrderRangeStartPosition = simpleDataField.OrderRangeStartPosition;
                }
            }

            foreach (var dropDownField in GetDropdownFields())
            {
                var field = DataFillViewModel.DropdownFields.FirstOrDefault(x => x.Name == dropDownField.Name);
                if (field == null)
                {
                    DataFillViewModel.DropdownFields.Add(dropDownField);
                }
                else
                {
                    field.OrderRangeStartPosition = dropDownField.OrderRangeStartPosition;
                }
            }

            LayoutUpdated += DataFillInnerUserControl_LayoutUpdated;
        }

        /// <summary>
        /// Runs a reevaluation pass that sorts already moved panels together with the new ones,
        /// then unsubscribes so it runs once per UpdateCustomFields call.
        /// </summary>
        private void DataFillInnerUserControl_LayoutUpdated(object sender, EventArgs e)
        {
            if (parentRefreshData != null)
            {
                AddChildrenToRefreshData(parentRefreshData.ParentControl, true);
            }
            else
            {
                AddChildrenToRefreshData(FieldContainer, true);
            }

            LayoutUpdated -= DataFillInnerUserControl_LayoutUpdated;
        }

        /// <summary>
        /// Pairs a field's data item with the panel that currently holds its StackPanel, the
        /// StackPanel itself and the document start position used for sorting.
        /// </summary>
        public class MovableField
        {
            public IDataField Item { get; set; }
            public Panel DockPanel { get; set; }
            public StackPanel StackPanel { get; set; }
            public int OrderRangeStartPosition { get; set; }
        }
    }
}
