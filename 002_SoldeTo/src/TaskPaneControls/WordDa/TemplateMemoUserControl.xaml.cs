/*
 * Drives a Word task pane where the user fills in memo details (authors, assistant, recipients, CC
 * and BCC, salutation, closing, enclosures, office location, dates and diary-date choices) and
 * writes them into the active document. The constructor seeds the controls from settings, the
 * current author and saved answers. LoadAnswers copies a PaneDTO into the controls, and GetPaneDTO
 * reads them back into a fresh PaneDTO, which buttonOK_Click inserts before saving the answers.
 * The contact lists are kept in step with their text boxes by TextChanged handlers, and the
 * enclosure count and enclosure choice follow each other through shared flags. Custom fields are
 * handed to an inner DataFillInnerUserControl hosted in MainContentControl.
 */
using SoldeTo.Common;
using SoldeTo.Common.DTOs;
using SoldeTo.Common.General;
using SoldeTo.Common.Language;
using SoldeTo.Common.Models;
using SoldeTo.Common.Models.ViewModels;
using SoldeTo.DataSource;
using SoldeTo.DiaryDate;
using SoldeTo.Letterhead;
using SoldeTo.MultiLanguage;
using SoldeTo.TaskPaneControls.WordDa.AnswersLoadSave;
using SoldeTo.Util;
using SoldeTo.VSTOAuthor;
using SoldeTo.Windows;
using Microsoft.Office.Core;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Text.RegularExpressions;
using System.Threading;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Threading;

#nullable disable
namespace SoldeTo.TaskPaneControls.WordDa;

public partial class TemplateMemoUserControl : UserControl, IRefreshData
{
  /// <summary>
  /// Registry key for the include-job-title checkbox. buttonOK_Click saves it as 1 or 0, and
  /// LoadAnswers reads it back, overriding whatever the loaded pane held.
  /// </summary>
  private const string INCLUDE_JOBTITLE_CLOSING_KEY = "IncludeJobTitleInClosing";
  /// <summary>
  /// Captured on the UI thread in the constructor so the delayed drag start in
  /// dragButton_PreviewMouseMove can get back onto that thread from a background task.
  /// </summary>
  private Dispatcher dispatcher;
  /// <summary>
  /// Filled by the default path of LoadAnswers. Its custom fields are applied again when the LoadDS
  /// button reloads from the data source.
  /// </summary>
  private DataSourceValues dataSourceValues;
  /// <summary>
  /// Location id as of the last OK or load. A letterhead change happens only when both this and the
  /// current selection have values and they differ, so while it is still null no letterhead change
  /// is made.
  /// </summary>
  private int? previousOfficeLocationId;
  private string closingEndChar;
  /// <summary>
  /// Whether the enclosure count was above 1 at the last sync. Comparing it with the new count
  /// shows when the count crosses the singular/plural boundary.
  /// </summary>
  private bool enclosureIsPlural;
  private EnclosureSettings enclosures;
  /// <summary>
  /// Re-entrancy guard. It is raised while the enclosure selection handler writes the count, so
  /// ChangeEnclosuresIfNeeded does not react and switch the selection back.
  /// </summary>
  private bool doNotChangeSelectedEnclosure;
  /// <summary>
  /// True from a mouse-down on the number control until the value changes or the mouse is released.
  /// Spinner clicks therefore sync the enclosure at once, while typed values wait for focus loss.
  /// </summary>
  private bool enclosureIsClicking;
  private IDiaryDateTaskAppointmentCreator diaryDateCreator;
  /// <summary>
  /// Location selected when the pane was created or loaded. GetPaneDTO passes it on only if the
  /// selection still matches; otherwise it sends -1.
  /// </summary>
  private int? originalLocationDropdownSelection;
  private bool justCreated = false;
  /// <summary>
  /// Limits the selection restore in buttonOK_Click to the first OK after the pane is created.
  /// </summary>
  private bool firstTimePressedOK;

  /// <summary>
  /// Rows of the author list the view binds to. The constructor adds one row, and MainContRem_Click
  /// puts a blank row back when the last one is removed.
  /// </summary>
  public ObservableCollection<AuthorDTO> Authors { get; set; }

  private AuthorDTO Assistant { get; set; }

  /// <summary>
  /// Contacts picked through the dialog. They are pruned by the text box's TextChanged handler when
  /// their text disappears, and LoadAnswers replaces the whole list.
  /// </summary>
  private List<SelectedContact> AddedRecipients { get; set; }

  private List<SelectedContact> AddedCCRecipients { get; set; }

  private List<SelectedContact> AddedBCCRecipients { get; set; }

  public Microsoft.Office.Interop.Word.Range Selection { get; set; }

  public List<string> ClosingStatements { get; private set; }

  public int DefaultClosingIndex { get; private set; }

  private List<string> DefaultSalutations { get; set; }

  private List<string> DefaultExcludedSalutations { get; set; }

  private List<string> Salutations { get; set; }

  public List<KeyValuePair<Control, string>> FieldFunctionList { get; private set; }

  private DataFillAnswers LoadedAnswers { get; set; }

  public bool HasAuthorRepeatBlock { get; set; }

  /// <summary>
  /// Returns 0 when the hosted content is not a DataFillInnerUserControl.
  /// </summary>
  public int ControlsFound
  {
    get
    {
      return (this.MainContentControl.Content as DataFillInnerUserControl)?.ControlsFound ?? 0;
    }
  }

  /// <summary>
  /// False when there is no inner control, or when its DataContext is not a DataFillViewModel.
  /// </summary>
  public bool ShowingQuestions
  {
    get
    {
      return (this.MainContentControl.Content as DataFillInnerUserControl)?.DataContext is DataFillViewModel dataContext && dataContext.ShowingQuestions;
    }
  }

  public Panel ParentControl => (Panel) this.FieldContainer;

  public bool JustCreated
  {
    get => this.justCreated;
    // Setting true snapshots the current location selection as the original. Setting false leaves
    // the earlier snapshot untouched.
    set
    {
      this.justCreated = value;
      if (!value)
        return;
      this.originalLocationDropdownSelection = this.comboBoxOfficeLocation.SelectedValue as int?;
    }
  }

  public bool AnyFieldFound { get; set; }

  public bool OfficeLocationFound { get; set; }

  /// <summary>
  /// The order of steps matters here. ClosingStatements must exist before UpdateDefaultClosingIndex
  /// indexes into them. DefaultSalutations must be set before GetSalutations falls back to them.
  /// The contact lists are created before LoadAnswers may replace them. LoadAnswers runs after the
  /// location and other defaults so that saved answers override them.
  /// </summary>
  public TemplateMemoUserControl()
  {
    this.InitializeComponent();
    this.MainContentControl.Content = new DataFillInnerUserControl(false, true, false, false, false, this, 0, null);
    this.HasAuthorRepeatBlock = Utils.DocumentHasAuthorRepeatBlock(ThisAddIn.Instance.Application.ActiveDocument);
    this.dispatcher = Dispatcher.CurrentDispatcher;
    this.Authors = new ObservableCollection<AuthorDTO>();
    AuthorWithPathsDTO currentAuthor = ManageUsers.CurrentAuthor;
    this.Authors.Add(currentAuthor?.ToAuthorDTO() ?? new AuthorDTO());
    // The assistant is looked up only for a positive id. If the lookup returns null, the assistant
    // stays null and its text box stays empty.
    int currentAsistantId = AdminPanelWebApi.GetCurrentAsistantId();
    if (currentAsistantId > 0)
    {
      AuthorWithPathsDTO author = AdminPanelWebApi.GetAuthor(currentAsistantId, MsoLanguageID.msoLanguageIDNone);
      if (author != null)
      {
        this.Assistant = author.ToAuthorDTO();
        this.textBoxAssistant.Text = this.Assistant?.FirstName + " " + this.Assistant?.LastName;
      }
    }
    this.UpdateClosingStatements();
    this.UpdateDefaultClosingIndex();
    this.UpdateClosingEndChar();
    this.InitFieldValidation();
    this.PopulateDiaryDateComboBox();
    // Fallback list that GetSalutations uses when the Salutations setting is empty or missing,
    // which is why it is assigned before that call.
    this.DefaultSalutations = new List<string>()
    {
      "Counsel",
      "Mr.",
      "Ms.",
      "Mrs.",
      "Mr/Ms.",
      "Mr/Mrs.",
      "Mx.",
      "Madame",
      "Mesdames",
      "Sir",
      "Sirs",
      "Sir/Madame",
      "Sirs/Mesdames"
    };
    // Fallback for GetSalutationsToExclude. Titles in this list are offered on their own, without
    // the recipient's name. For example, "Sir" is offered as "Sir" while "Mr." becomes "Mr." plus
    // the surname.
    this.DefaultExcludedSalutations = new List<string>()
    {
      "Counsel",
      "Sir",
      "Madame",
      "Sir/Madame",
      "Sirs/Mesdames",
      "Sirs",
      "Mesdames"
    };
    this.Salutations = this.GetSalutations();
    this.comboBoxSalutation.ItemsSource = (IEnumerable) this.Salutations;
    this.diaryDateCreator = DiaryDateOutlookManager.GetDiaryDateTaskAppointmentCreator();
    // The culture's short date format is updated before the date picker receives today's date.
    Utils.UpdateCurrentCultureShortDateFormat();
    this.dateTimePickerDate.SelectedDate = new DateTime?(DateTime.Today);
    // The enclosure combo is filled from AllWithNone and starts at index 0. GetPaneDTO treats
    // index 0 as "no enclosures".
    this.enclosures = Utils.GetEnclosureList();
    if (this.enclosures != null)
    {
      this.comboBoxEnclosures.ItemsSource = (IEnumerable) this.enclosures.AllWithNone;
      this.comboBoxEnclosures.SelectedIndex = 0;
    }
    this.comboBoxOfficeLocation.ItemsSource = (IEnumerable) Utils.GetLocationsForCombobox();
    // -1 means no location was found, and the combo is then left without a selection.
    int locationId = -1;
    CurrentAuthorSettings currentAuthorSettings = ManageUsers.CurrentAuthorSettings;
    if (currentAuthorSettings.LocationId.HasValue)
    {
      locationId = currentAuthorSettings.LocationId.Value;
    }
    else
    {
      // With no location for the author, the company's default office (else its first) is used
      // as the location, the company taken from the author settings first and the template
      // second. A company id of 0 counts as none.
      int? companyId = currentAuthorSettings.CompanyId ?? DocumentPropertyUtil.GetTemplateCompanyID();
      if (companyId.HasValue && companyId.Value != 0)
        locationId = BaseUtils.GetCompanyOfficeId(AdminPanelWebApi.GetCompanyDetails(companyId.Value, MsoLanguageID.msoLanguageIDNone));
    }
    if (locationId >= 0)
      this.comboBoxOfficeLocation.SelectedValue = locationId;
    this.AddedRecipients = new List<SelectedContact>();
    this.AddedCCRecipients = new List<SelectedContact>();
    this.AddedBCCRecipients = new List<SelectedContact>();
    // Binding to itself lets the view reach Authors and the other public properties.
    this.DataContext = this;
    SettingsManager.PopulateComboboxWithHandlingOptions(this.comboBoxHandling);
    SettingsManager.PopulateComboboxWithDeliveryOptions(this.comboBoxDelivery);
    // The fax checkbox starts from its persisted state, defaulting to true, and is saved again on
    // each OK.
    this.checkBoxIncludeAuthorFax.IsChecked = new bool?(CheckboxStatePreserver.LoadValue("IncludeAuthorFax", "IncludeAuthorFax", new bool?(true)));
    this.UpdateDiaryDateVisibility();
    this.OrderFields();
    this.LoadAnswers();
    // RetainedAnswers is static on DataFillAnswers, so answers kept in one pane reach the next
    // pane created. They are applied to the inner control, and the drop button is shown.
    if (DataFillAnswers.RetainedAnswers != null)
    {
      this.DropRetainedAnswers.Visibility = Visibility.Visible;
      (this.MainContentControl.Content as DataFillInnerUserControl)?.ApplyValues(DataFillAnswers.RetainedAnswers);
    }
    this.SizeChanged += new SizeChangedEventHandler(this.TemplateMemoUserControl_SizeChanged);
    // Seeds the plural state from the loaded count. For example, a count of 3 gives true and a
    // count of 1 gives false.
    this.enclosureIsPlural = this.numericUpDownNumber.Value.HasValue && this.numericUpDownNumber.Value.Value > 1.0;
    this.firstTimePressedOK = true;
  }

  /// <summary>
  /// The first two options are always offered, and a null key means no diary date. The task pair is
  /// added when the task setting is on (default true) and the appointment pair when appointments
  /// are enabled. The combined pair is added only when both are on, so with both enabled the list
  /// holds 8 entries, and with tasks only it holds 4.
  /// </summary>
  private void PopulateDiaryDateComboBox()
  {
    List<KeyValuePair<DiaryDateOptions?, string>> keyValuePairList = new List<KeyValuePair<DiaryDateOptions?, string>>()
    {
      new KeyValuePair<DiaryDateOptions?, string>((DiaryDateOptions?) null, LanguageManager.GetTranslation(812, "No Diary Date")),
      new KeyValuePair<DiaryDateOptions?, string>(new DiaryDateOptions?(DiaryDateOptions.Memo), LanguageManager.GetTranslation(1076, "Insert in memo only"))
    };
    int outlookOptionCount = 0;
    if (SettingsManager.GetSettingAsBool("DiaryDateOutlookTaskEnabled", "Letters", true))
    {
      ++outlookOptionCount;
      keyValuePairList.Add(new KeyValuePair<DiaryDateOptions?, string>(new DiaryDateOptions?(DiaryDateOptions.CreateTask), LanguageManager.GetTranslation(814, "Create Outlook Task only")));
      keyValuePairList.Add(new KeyValuePair<DiaryDateOptions?, string>(new DiaryDateOptions?(DiaryDateOptions.MemoWithTask), LanguageManager.GetTranslation(1077, "Insert in memo and create Outlook Task")));
    }
    if (SettingsManager.GetSettingAsBool("DiaryDateOutlookAppointmentEnabled", "Letters"))
    {
      ++outlookOptionCount;
      keyValuePairList.Add(new KeyValuePair<DiaryDateOptions?, string>(new DiaryDateOptions?(DiaryDateOptions.CreateAppointment), LanguageManager.GetTranslation(1061, "Create Outlook Appointment only")));
      keyValuePairList.Add(new KeyValuePair<DiaryDateOptions?, string>(new DiaryDateOptions?(DiaryDateOptions.MemoWithAppointment), LanguageManager.GetTranslation(1078, "Insert in memo and create Outlook Appointment")));
    }
    if (outlookOptionCount == 2)
    {
      keyValuePairList.Add(new KeyValuePair<DiaryDateOptions?, string>(new DiaryDateOptions?(DiaryDateOptions.CreateTaskAndAppointment), LanguageManager.GetTranslation(1064, "Create Outlook Task and Appointment")));
      keyValuePairList.Add(new KeyValuePair<DiaryDateOptions?, string>(new DiaryDateOptions?(DiaryDateOptions.MemoWithTaskAndAppointment), LanguageManager.GetTranslation(1079, "Insert in memo and create Outlook Task and Appointment")));
    }
    this.DiaryDateCB.ItemsSource = (IEnumerable) keyValuePairList;
    this.DiaryDateCB.DisplayMemberPath = "Value";
    this.DiaryDateCB.SelectedValuePath = "Key";
    // Index 0 is the null key, so by default no diary date is inserted and no Outlook item is
    // created.
    this.DiaryDateCB.SelectedIndex = 0;
  }

  /// <summary>
  /// This only ever makes the panel visible. When the setting is off, the panel keeps the
  /// visibility it already had.
  /// </summary>
  private void UpdateDiaryDateVisibility()
  {
    if (!SettingsManager.GetSettingAsBool("DiaryDateEnabled", "Letters"))
      return;
    this.diaryDateStackPanel.Visibility = Visibility.Visible;
  }

  private void TemplateMemoUserControl_SizeChanged(object sender, SizeChangedEventArgs e)
  {
    CustomTaskPaneUtil.SaveTaskpaneWidthIfNeeded(e);
  }

  public void OrderFields()
  {
    // The order setting is read in the active document's language and applied to the children of
    // FieldContainer.
    string fieldOrder = SettingsManager.GetSetting("TaskPaneFieldOrder", "Memos", (string) null, MLanguageUtil.ActiveDocumentLanguage);
    TaskpaneFieldOrderer fieldOrderer = new TaskpaneFieldOrderer();
    fieldOrderer.OrderFields(fieldOrder, this.FieldContainer);
  }

  /// <summary>
  /// The setting is a ';'-separated list of "field name, function" pairs. For example, "Our File
  /// Number, F" pairs textBoxFileNumber with function F. Entries without a comma and unknown field
  /// names are skipped, and parts after the second are ignored. Each matched control gets a
  /// focus-loss handler that runs the validation.
  /// </summary>
  private void InitFieldValidation()
  {
    string setting = SettingsManager.GetSetting("FieldsRequiringValidation", "Letters");
    List<KeyValuePair<Control, string>> keyValuePairList = new List<KeyValuePair<Control, string>>();
    if (setting != null)
    {
      foreach (string fieldDefinition in setting.Split(';').Select<string, string>(x => x.Trim()).ToList<string>())
      {
        List<string> parts = fieldDefinition.Split(',').Select<string, string>(x => x.Trim()).ToList<string>();
        if (parts.Count > 1)
        {
          Control control = this.TranslateFieldToControl(parts[0]);
          if (control != null)
          {
            keyValuePairList.Add(new KeyValuePair<Control, string>(control, parts[1]));
            control.LostKeyboardFocus += new KeyboardFocusChangedEventHandler(this.Control_LostKeyboardFocus);
          }
        }
      }
    }
    this.FieldFunctionList = keyValuePairList;
  }

  private void Control_LostKeyboardFocus(object sender, KeyboardFocusChangedEventArgs e)
  {
    // The lookup matches the control by reference. With no match, FirstOrDefault yields a default
    // pair whose Value is null, so validation is skipped.
    string function = this.FieldFunctionList.Where<KeyValuePair<Control, string>>(x => x.Key == sender as Control).FirstOrDefault<KeyValuePair<Control, string>>().Value;
    if (function == null)
      return;
    string text = (string) null;
    // A sender that is neither a TextBox nor a ComboBox leaves text null, and it is then never
    // validated. Empty text also passes without a check.
    if (sender is TextBox)
      text = (sender as TextBox).Text;
    else if (sender is ComboBox)
      text = (sender as ComboBox).Text;
    if (string.IsNullOrEmpty(text) || Utils.ValidateField(function, text))
      return;
    // The dialog is shown modally before the field is cleared. A ComboBox loses both its selection
    // and its typed text.
    new VelvirenInformationWindow(LanguageManager.GetTranslation(912, "Input is invalid, please re-enter."), LanguageManager.GetTranslation(913, "Invalid Input"), WordDefaultIconType.Stop, false).ShowDialog();
    if (sender is TextBox)
    {
      (sender as TextBox).Text = string.Empty;
    }
    else
    {
      if (!(sender is ComboBox))
        return;
      (sender as ComboBox).SelectedIndex = -1;
      (sender as ComboBox).Text = string.Empty;
    }
  }

  private Control TranslateFieldToControl(string fieldName)
  {
    // Names must match the setting's spelling exactly, since the switch compares case-sensitively.
    // Anything else maps to no control.
    switch (fieldName)
    {
      case "Recipient(s)":
        return (Control) this.textBoxRecipients;
      case "Salutation":
        return (Control) this.comboBoxSalutation;
      case "CC":
        return (Control) this.textBoxCC;
      case "BCC":
        return (Control) this.textBoxBCC;
      case "Our File Number":
        return (Control) this.textBoxFileNumber;
      case "Their File Number":
        return (Control) this.textBoxClientFileNumber;
      case "Delivery":
        return (Control) this.comboBoxDelivery;
      case "Handling":
        return (Control) this.comboBoxHandling;
      case "Office Location":
        return (Control) this.comboBoxOfficeLocation;
      case "Re Line":
        return (Control) this.textBoxReLine;
      case "Closing":
        return (Control) this.comboBoxClosing;
      case "Enclosure(s)":
        return (Control) this.comboBoxEnclosures;
      case "EnclosureNo":
        return (Control) this.numericUpDownNumber;
      default:
        return (Control) null;
    }
  }

  /// <summary>
  /// With no setting, six built-in closings are bound as plain strings. Otherwise the value is
  /// split on '|' when it holds one, else on ','. Each part is unescaped and trimmed, so "Yours
  /// truly|Regards" gives two closings. In the bound list, "###" is replaced only in the display
  /// text; SelectedValue keeps the raw string for GetPaneDTO.
  /// </summary>
  private void UpdateClosingStatements()
  {
    string setting = SettingsManager.GetSetting("Closings", "Glossary", (string) null, MLanguageUtil.ActiveDocumentLanguage);
    if (setting == null)
    {
      this.ClosingStatements = new List<string>()
      {
        "Yours truly",
        "Yours very truly",
        "Sincerely",
        "Regards",
        "Best regards",
        "Kindest regards"
      };
      this.comboBoxClosing.ItemsSource = (IEnumerable) this.ClosingStatements;
    }
    else
    {
      char separator = !setting.Contains<char>('|') ? ',' : '|';
      this.ClosingStatements = SettingsManager.UnescapeCommaCharacter(setting.Split(separator)).Select<string, string>(it => it.Trim()).ToList<string>();
      List<KeyValuePair<string, string>> list = this.ClosingStatements.Select<string, KeyValuePair<string, string>>(x => new KeyValuePair<string, string>(x, x.Replace("###", "⚫"))).ToList<KeyValuePair<string, string>>();
      this.comboBoxClosing.ItemsSource = (IEnumerable) list;
      this.comboBoxClosing.DisplayMemberPath = "Value";
      this.comboBoxClosing.SelectedValuePath = "Key";
    }
  }

  private void UpdateDefaultClosingIndex()
  {
    AuthorWithPathsDTO currentAuthor = ManageUsers.CurrentAuthor;
    // The author's own default closing wins when it is in the list. Otherwise the
    // ClosingsDefaultIdx setting is used. An index past the end becomes -1 (no selection); for
    // example, with six closings a setting of 9 gives -1.
    this.DefaultClosingIndex = string.IsNullOrEmpty(currentAuthor?.DefaultClosing) ? -1 : this.ClosingStatements.IndexOf(currentAuthor.DefaultClosing);
    if (this.DefaultClosingIndex < 0)
      this.DefaultClosingIndex = SettingsManager.GetSettingAsInt("ClosingsDefaultIdx", "Glossary", -1, MLanguageUtil.ActiveDocumentLanguage);
    if (this.DefaultClosingIndex > this.ClosingStatements.Count - 1)
      this.DefaultClosingIndex = -1;
    this.comboBoxClosing.SelectedIndex = this.DefaultClosingIndex;
  }

  private void UpdateClosingEndChar()
  {
    // Only a missing setting falls back to a comma. An empty string is kept, giving no end
    // character.
    this.closingEndChar = SettingsManager.GetSetting("ClosingEndChar", "Glossary", (string) null, MLanguageUtil.ActiveDocumentLanguage);
    if (this.closingEndChar != null)
      return;
    this.closingEndChar = ",";
  }

  /// <summary>
  /// The pane comes from one of three sources: an explicit paneDTO (a loaded answers file), saved
  /// answers re-read for the data source (fromDS), or saved answers built on a new pane from the
  /// data source. In that last path, when both data-source and saved answers exist, the LoadDS
  /// button lets the user choose. Otherwise the data source's custom fields are applied at once. A
  /// null pane leaves every control as it was.
  /// </summary>
  public void LoadAnswers(PaneDTO paneDTO = null, bool fromDS = false)
  {
    PaneDTO loadedPane;
    if (paneDTO == null)
    {
      if (fromDS)
      {
        loadedPane = TaskPaneUtil.GetDataSourceAnsweresDTO(TaskPaneUtil.LoadAnswers()).PaneDTO;
        (this.MainContentControl.Content as DataFillInnerUserControl)?.ApplyDataSourceValues(this.dataSourceValues?.CustomFields);
      }
      else
      {
        this.dataSourceValues = TaskPaneUtil.GetDataSourceAnsweresDTO();
        PaneDTO newPaneDto = TaskPaneUtil.GetNewPaneDTO(this.dataSourceValues);
        loadedPane = TaskPaneUtil.LoadAnswers(newPaneDto);
        if (this.dataSourceValues?.PaneDTO != null && TaskPaneUtil.AnswersFound)
          this.LoadDS.Visibility = Visibility.Visible;
        else
          (this.MainContentControl.Content as DataFillInnerUserControl)?.ApplyDataSourceValues(this.dataSourceValues?.CustomFields);
      }
    }
    else
      loadedPane = paneDTO;
    if (loadedPane == null)
      return;
    // A multi-author list replaces the rows. Failing that, a single Author does. With neither, the
    // rows already present stay.
    if (loadedPane.Authors?.Count > 0)
    {
      this.Authors.Clear();
      foreach (AuthorDTO authorDto in loadedPane.Authors.Select<AuthorWithPathsDTO, AuthorDTO>(x => x.ToAuthorDTO()))
        this.Authors.Add(authorDto);
    }
    else
    {
      AuthorDTO author = loadedPane.Author?.ToAuthorDTO();
      if (author != null)
      {
        this.Authors.Clear();
        this.Authors.Add(author);
      }
    }
    // The assistant is replaced only when the pane carries one. The text box is set only for a
    // non-blank name.
    AuthorDTO assistant = loadedPane.Assistant?.ToAuthorDTO();
    if (assistant != null)
    {
      this.Assistant = assistant;
      string assistantName = assistant?.FirstName + " " + assistant?.LastName;
      if (!string.IsNullOrWhiteSpace(assistantName))
        this.textBoxAssistant.Text = assistantName;
    }
    // A diary date is loaded only while its picker is visible.
    if (this.dateTimePickerDiaryDate.Visibility == Visibility.Visible)
      this.dateTimePickerDiaryDate.SelectedDate = loadedPane.DiaryDate;
    loadedPane.IsIncludeJobTitleChecked = RegistryManager.GetIntRegistryValue(INCLUDE_JOBTITLE_CLOSING_KEY).GetValueOrDefault() == 1;
    this.dateTimePickerDate.SelectedDate = new DateTime?(loadedPane.Date);
    // When the pane has contacts but no recipient text, the text is rebuilt from them, with a
    // blank line between recipients. CreateRecipientText also appends to this.AddedRecipients, but
    // that list is replaced by the pane's list just below.
    if (loadedPane.Recipients == null && loadedPane.AddedRecipients != null)
    {
      List<string> recipients = new List<string>();
      this.CreateRecipientText(loadedPane.AddedRecipients, recipients);
      this.textBoxRecipients.Text = string.Join("\r\n\r\n", (IEnumerable<string>) recipients);
    }
    else
      this.textBoxRecipients.Text = loadedPane.Recipients;
    this.AddedRecipients = loadedPane.AddedRecipients;
    this.AddedCCRecipients = loadedPane.AddedCCRecipients;
    this.AddedBCCRecipients = loadedPane.AddedBCCRecipients;
    this.textBoxCC.Text = loadedPane.CC;
    this.textBoxBCC.Text = loadedPane.BCC;
    this.textBoxFileNumber.Text = loadedPane.FileNumber;
    this.textBoxClientFileNumber.Text = loadedPane.ClientFileNumber;
    this.textBoxReLine.Text = loadedPane.ReLine;
    this.numericUpDownNumber.Text = loadedPane.Number.ToString();
    this.checkBoxIncludeJobTitle.IsChecked = new bool?(loadedPane.IsIncludeJobTitleChecked);
    Utils.SetComboBoxValue(this.comboBoxDelivery, loadedPane.Delivery);
    Utils.SetComboBoxValue(this.comboBoxHandling, loadedPane.Handling);
    Utils.SetComboBoxValue(this.comboBoxEnclosures, loadedPane.Enclosures);
    Utils.SetComboBoxValue(this.comboBoxClosing, loadedPane.Closing);
    Utils.SetComboBoxValue(this.comboBoxSalutation, loadedPane.Salutation);
    Utils.SetComboBoxValue(this.comboBoxOfficeLocation, loadedPane.OfficeLocation);
    // OfficeLocationId also becomes previousOfficeLocationId, so the next OK compares against the
    // loaded location rather than the constructor's default.
    this.originalLocationDropdownSelection = loadedPane.OriginalOfficeLocationId;
    if (loadedPane.OfficeLocationId.HasValue)
    {
      this.comboBoxOfficeLocation.SelectedValue = loadedPane.OfficeLocationId.Value;
      this.previousOfficeLocationId = loadedPane.OfficeLocationId;
    }
    // The closing selection is then passed to Utils.SetDefaultClosing with the first author row.
    // When there is no row, the current author is used instead, and only when its Id is positive.
    if (this.Authors.FirstOrDefault<AuthorDTO>() != null)
      Utils.SetDefaultClosing(this.Authors.FirstOrDefault<AuthorDTO>(), this.comboBoxClosing);
    else
    {
      AuthorWithPathsDTO currentAuthor = ManageUsers.CurrentAuthor;
      if (!(currentAuthor?.Id > 0))
        return;
      Utils.SetDefaultClosing(currentAuthor.ToAuthorDTO(), this.comboBoxClosing);
    }
  }

  /// <summary>
  /// The order of steps matters. The pane is built first from the controls. Outlook task and
  /// appointment options each trigger their creator; for example, MemoWithTaskAndAppointment makes
  /// both. The letterhead changes only when the location moved since the last OK or load. Saved
  /// answers are reloaded with writeField before the inner control updates and the template is
  /// inserted. The closing prompt, registry value, first-time selection restore, saved answers and
  /// fax state then follow, and focus returns to the document.
  /// </summary>
  private void buttonOK_Click(object sender, EventArgs e)
  {
    PaneDTO paneDTO = this.GetPaneDTO();
    DiaryDateOptions? diaryDateOption = this.DiaryDateCB.SelectedValue as DiaryDateOptions?;
    if (diaryDateOption == DiaryDateOptions.CreateTask || diaryDateOption == DiaryDateOptions.MemoWithTask || diaryDateOption == DiaryDateOptions.MemoWithTaskAndAppointment || diaryDateOption == DiaryDateOptions.CreateTaskAndAppointment)
      this.diaryDateCreator.CreateTask(paneDTO, this.dateTimePickerDiaryDate.SelectedDate);
    if (diaryDateOption == DiaryDateOptions.CreateAppointment || diaryDateOption == DiaryDateOptions.MemoWithAppointment || diaryDateOption == DiaryDateOptions.MemoWithTaskAndAppointment || diaryDateOption == DiaryDateOptions.CreateTaskAndAppointment)
      this.diaryDateCreator.CreateAppointment(paneDTO, this.dateTimePickerDiaryDate.SelectedDate);
    bool isLetterhead = false;
    int? selectedLocationId = this.comboBoxOfficeLocation.SelectedValue as int?;
    if (selectedLocationId.HasValue && this.previousOfficeLocationId.HasValue && selectedLocationId.Value != this.previousOfficeLocationId.Value)
      isLetterhead = new ExistingLetterhead().ChangeLetterhead(selectedLocationId.Value);
    // Updated even when ChangeLetterhead returned false, so the next OK compares against this
    // selection.
    this.previousOfficeLocationId = this.comboBoxOfficeLocation.SelectedValue as int?;
    PaneDTO answers = TaskPaneUtil.LoadAnswers(writeField: true);
    (this.MainContentControl.Content as DataFillInnerUserControl)?.OnUpdateButtonClick();
    PaneUtils.InsertGeneralTemplateDTO(ThisAddIn.Instance.Application.ActiveDocument, paneDTO, new TemplateType?(TemplateType.Memo), (PaneSettings) null, answers: answers, locationChanged: isLetterhead);
    Utils.AddPromptInClosing(PaneUtils.ClosingsFound, paneDTO, answers);
    RegistryManager.SaveToRegistry(INCLUDE_JOBTITLE_CLOSING_KEY, paneDTO.IsIncludeJobTitleChecked ? 1 : 0);
    if (this.JustCreated && this.firstTimePressedOK)
    {
      CustomTaskPaneUtil.TryRestoreSelection(this);
      this.firstTimePressedOK = false;
    }
    TaskPaneUtil.SaveAnswers(paneDTO);
    CheckboxStatePreserver.SaveValue("IncludeAuthorFax", "IncludeAuthorFax", this.checkBoxIncludeAuthorFax.IsChecked.GetValueOrDefault());
    ThisAddIn.Instance.Application.ActiveDocument.Activate();
    ThisAddIn.Instance.Application.ActiveDocument.ActiveWindow.SetFocus();
  }

  private void buttonRemoveDiaryDate_Click(object sender, RoutedEventArgs e)
  {
    this.dateTimePickerDiaryDate.SelectedDate = new DateTime?();
  }

  /// <summary>
  /// Rows with a blank DisplayName are treated as placeholders and skipped. Every other author is
  /// fetched again from AdminPanelWebApi in the document's language, and a missing assistant
  /// becomes an empty DTO.
  /// </summary>
  private PaneDTO GetPaneDTO()
  {
    MsoLanguageID documentLanguage = MLanguageUtil.ActiveDocumentLanguage;
    List<AuthorWithPathsDTO> authorsDtos = new List<AuthorWithPathsDTO>();
    foreach (AuthorDTO author in (Collection<AuthorDTO>) this.Authors)
    {
      if (!string.IsNullOrWhiteSpace(author.DisplayName))
        authorsDtos.Add(AdminPanelWebApi.GetAuthor(author.Id, documentLanguage));
    }
    AuthorWithPathsDTO assistantDto = new AuthorWithPathsDTO();
    if (this.Assistant != null)
      assistantDto = AdminPanelWebApi.GetAuthor(this.Assistant.Id, documentLanguage);
    int number;
    // Text that fails to parse leaves number at 0.
    int.TryParse(this.numericUpDownNumber.Text, out number);
    bool includeDiaryDate;
    // Only the options that insert into the memo keep the diary date in the pane. Task-only and
    // appointment-only choices give a null DiaryDate, though buttonOK_Click still hands the
    // picker's date to the Outlook creator.
    switch (this.DiaryDateCB.SelectedValue as DiaryDateOptions?)
    {
      case DiaryDateOptions.Memo:
      case DiaryDateOptions.MemoWithTask:
      case DiaryDateOptions.MemoWithAppointment:
      case DiaryDateOptions.MemoWithTaskAndAppointment:
        includeDiaryDate = true;
        break;
      default:
        includeDiaryDate = false;
        break;
    }
    PaneDTO paneDto = new PaneDTO()
    {
      Authors = authorsDtos,
      Assistant = assistantDto,
      Date = this.dateTimePickerDate.SelectedDate ?? DateTime.Today,
      OrdinalFirstDayOfMonth = SettingsManager.GetSetting("OrdinalFirstDayOfMonth", "Memos", "", MLanguageUtil.ActiveDocumentLanguage),
      Recipients = this.textBoxRecipients.Text.Replace("\r\n", "\u000B"),
      CC = this.textBoxCC.Text.Replace("\r\n", "\u000B"),
      BCC = this.textBoxBCC.Text.Replace("\r\n", "\u000B"),
      FileNumber = this.textBoxFileNumber.Text,
      ClientFileNumber = this.textBoxClientFileNumber.Text,
      Delivery = !(this.comboBoxDelivery.SelectedValue is string) ? this.comboBoxDelivery.Text : this.comboBoxDelivery.SelectedValue as string,
      ReLine = this.textBoxReLine.Text,
      Closing = !(this.comboBoxClosing.SelectedValue is string) ? this.comboBoxClosing.Text : this.comboBoxClosing.SelectedValue as string,
      ClosingEndChar = this.closingEndChar,
      IncludeAuthorFax = this.checkBoxIncludeAuthorFax.IsChecked.GetValueOrDefault(),
      DiaryDate = includeDiaryDate ? this.dateTimePickerDiaryDate.SelectedDate : new DateTime?(),
      Salutation = this.comboBoxSalutation.Text
    };
    int? selectedLocationId = this.comboBoxOfficeLocation.SelectedValue as int?;
    int? locationDropdownSelection = this.originalLocationDropdownSelection;
    // This compares two nullable ints by hand: they match when both are null or both hold the same
    // value. For example, original 4 with selection 4 sends 4, while original 4 with selection 7
    // sends -1.
    paneDto.OriginalOfficeLocationId = selectedLocationId.GetValueOrDefault() == locationDropdownSelection.GetValueOrDefault() & selectedLocationId.HasValue == locationDropdownSelection.HasValue ? this.originalLocationDropdownSelection : new int?(-1);
    paneDto.OfficeLocationId = this.comboBoxOfficeLocation.SelectedValue as int?;
    paneDto.Handling = !(this.comboBoxHandling.SelectedValue is string) ? this.comboBoxHandling.Text : this.comboBoxHandling.SelectedValue as string;
    // Index 0 is the "none" entry from AllWithNone and is sent as null. Otherwise a string
    // SelectedValue is used, or the typed text.
    paneDto.Enclosures = this.comboBoxEnclosures.SelectedIndex == 0 ? (string) null : (!(this.comboBoxEnclosures.SelectedValue is string) ? this.comboBoxEnclosures.Text : this.comboBoxEnclosures.SelectedValue as string);
    paneDto.CompanyId = DocumentPropertyUtil.GetTemplateCompanyID();
    paneDto.Number = number;
    paneDto.AddedRecipients = this.AddedRecipients;
    paneDto.IsIncludeJobTitleChecked = this.checkBoxIncludeJobTitle.IsChecked.GetValueOrDefault();
    paneDto.IncludeContactInformationDeliverySetting = SettingsManager.GetSetting("IncludeContactInformationDelivery", "Letters", (string) null, MLanguageUtil.ActiveDocumentLanguage);
    paneDto.AddedCCRecipients = this.AddedCCRecipients;
    paneDto.AddedBCCRecipients = this.AddedBCCRecipients;
    // The pane is returned only after ApplyDateSettings has processed it.
    return MLanguageUtil.ApplyDateSettings(paneDto);
  }

  private void buttonFindAssistant_Click(object sender, EventArgs e)
  {
    SelectAuthor_WPF selectAuthorWpf = new SelectAuthor_WPF();
    selectAuthorWpf.ShowDialog();
    // Cancelling keeps the current assistant and its text.
    if (!selectAuthorWpf.ResultOk)
      return;
    this.Assistant = selectAuthorWpf.SelectedAuthor;
    this.textBoxAssistant.Text = this.Assistant.FirstName + " " + this.Assistant.LastName;
  }

  private void buttonFindRecipients_Click(object sender, EventArgs e)
  {
    // The dialog receives the first author's id and the contacts already added. On OK, contacts it
    // reports as removed are stripped from the text box before the newly chosen ones are
    // formatted.
    ImportContacts_WPF importContacts = new ImportContacts_WPF(RecipientType.To, false, DataGridSelectionMode.Extended, this.Authors.FirstOrDefault<AuthorDTO>()?.Id, this.AddedRecipients);
    importContacts.ShowDialog();
    List<string> recipients = new List<string>();
    if (importContacts.ResultOk)
    {
      BaseUtils.RemoveContactsFromTextBoxes(importContacts.RemovedContacts, this.textBoxRecipients);
      this.CreateRecipientText(importContacts.SelectedContacts, recipients, importContacts.JobTitleVisibility, importContacts.CompanyNameVisibility, importContacts.DepartmentVisibility);
    }
    // Recipient blocks are separated by two vertical tabs, both between new blocks and when
    // appended after existing text.
    string recipientText = string.Join("\u000B\u000B", recipients.ToArray());
    if (this.textBoxRecipients.Text.Trim().IsEmpty())
      this.textBoxRecipients.Text = recipientText;
    else
      this.textBoxRecipients.Text = this.textBoxRecipients.Text + "\u000B\u000B" + recipientText;
  }

  /// <summary>
  /// Builds one block per contact, with lines joined by vertical tabs: the name (optionally ", job
  /// title"), the job title on its own line, then the department before or after the company as set
  /// by RecipientDepartmentAfterCompany. Each contact is also added to AddedRecipients. For
  /// example, first "A", last "B", job title "T" on the person line, with company "C" shown, gives
  /// "A B, T", a vertical tab, then "C".
  /// </summary>
  private void CreateRecipientText(
    List<SelectedContact> selectedContacts,
    List<string> recipients,
    JobTitleVisibility jobTitleVisibility = JobTitleVisibility.Invisible,
    bool companyNameVisibility = true,
    bool departmentVisibility = false)
  {
    foreach (SelectedContact selectedContact in selectedContacts)
    {
      List<string> lines = new List<string>();
      List<string> nameParts = new List<string>();
      bool departmentAfterCompany = SettingsManager.GetSettingAsBool("RecipientDepartmentAfterCompany", "Letters");
      if (!selectedContact.FirstName.IsEmpty())
        nameParts.Add(selectedContact.FirstName);
      if (!selectedContact.LastName.IsEmpty())
        nameParts.Add(selectedContact.LastName);
      string personLine = string.Join(" ", nameParts.ToArray());
      if (jobTitleVisibility == JobTitleVisibility.OnPersonLine && !string.IsNullOrEmpty(selectedContact.JobTitle))
        personLine = personLine + ", " + selectedContact.JobTitle;
      // With no first or last name, the person line is dropped, and any job title joined to it is
      // dropped with it.
      if (nameParts.Count > 0)
        lines.Add(personLine);
      if (!selectedContact.JobTitle.IsEmpty() && jobTitleVisibility == JobTitleVisibility.OnSeparateLine)
        lines.Add(selectedContact.JobTitle);
      if (!selectedContact.Department.IsEmpty() && departmentVisibility && !departmentAfterCompany)
        lines.Add(selectedContact.Department);
      if (companyNameVisibility)
      {
        List<ACompanyDTO> companies = selectedContact.Companies;
        // The Companies list takes priority. CompanyName is used only when that list is null or
        // empty.
        if (companies != null && companies.Count > 0)
        {
          // OrderByDescending on a bool puts true first, so the default company is taken ahead of
          // the others when both exist.
          ACompanyDTO companyDto = companies.OrderByDescending<ACompanyDTO, bool>(x => x.IsDefault).FirstOrDefault<ACompanyDTO>();
          if (companyDto != null && !string.IsNullOrEmpty(companyDto.Name))
            lines.Add(companyDto.Name);
        }
        else if (!string.IsNullOrWhiteSpace(selectedContact.CompanyName))
          lines.Add(selectedContact.CompanyName);
      }
      if (!selectedContact.Department.IsEmpty() && departmentVisibility && departmentAfterCompany)
        lines.Add(selectedContact.Department);
      recipients.Add(string.Join("\u000B", lines.ToArray()));
      this.AddedRecipients.Add(selectedContact);
    }
  }

  /// <summary>
  /// CC contacts become one CRLF-separated line each: "First Last", with ", job title" and ",
  /// company" added when shown. New lines go after the trimmed existing text. Unlike the recipient
  /// blocks, no department appears and only CompanyName is consulted.
  /// </summary>
  private void buttonFindCC_Click(object sender, EventArgs e)
  {
    ImportContacts_WPF importContacts = new ImportContacts_WPF(RecipientType.CC, false, DataGridSelectionMode.Extended, this.Authors.FirstOrDefault<AuthorDTO>()?.Id, this.AddedCCRecipients);
    importContacts.ShowDialog();
    string ccText = "";
    string separator = "";
    if (importContacts.ResultOk)
    {
      BaseUtils.RemoveContactsFromTextBoxes(importContacts.RemovedContacts, this.textBoxCC);
      foreach (SelectedContact selectedContact in importContacts.SelectedContacts)
      {
        ccText = ccText + separator + selectedContact.FirstName + " " + selectedContact.LastName + (importContacts.JobTitleVisibility == JobTitleVisibility.OnPersonLine && !string.IsNullOrEmpty(selectedContact.JobTitle) ? ", " + selectedContact.JobTitle : "") + (importContacts.CompanyNameVisibility && !string.IsNullOrEmpty(selectedContact.CompanyName) ? ", " + selectedContact.CompanyName : "");
        separator = "\r\n";
        this.AddedCCRecipients.Add(selectedContact);
      }
    }
    if (string.IsNullOrWhiteSpace(this.textBoxCC.Text))
      this.textBoxCC.Text = ccText;
    else
      this.textBoxCC.Text = this.textBoxCC.Text.Trim() + "\r\n" + ccText;
  }

  /// <summary>
  /// Works the same way as the CC lookup, but fills the BCC text box and AddedBCCRecipients.
  /// </summary>
  private void buttonFindBCC_Click(object sender, EventArgs e)
  {
    ImportContacts_WPF importContacts = new ImportContacts_WPF(RecipientType.CC, false, DataGridSelectionMode.Extended, this.Authors.FirstOrDefault<AuthorDTO>()?.Id, this.AddedBCCRecipients);
    importContacts.ShowDialog();
    string bccText = "";
    string separator = "";
    if (importContacts.ResultOk)
    {
      BaseUtils.RemoveContactsFromTextBoxes(importContacts.RemovedContacts, this.textBoxBCC);
      foreach (SelectedContact selectedContact in importContacts.SelectedContacts)
      {
        bccText = bccText + separator + selectedContact.FirstName + " " + selectedContact.LastName + (importContacts.JobTitleVisibility == JobTitleVisibility.OnPersonLine && !string.IsNullOrEmpty(selectedContact.JobTitle) ? ", " + selectedContact.JobTitle : "") + (importContacts.CompanyNameVisibility && !string.IsNullOrEmpty(selectedContact.CompanyName) ? ", " + selectedContact.CompanyName : "");
        separator = "\r\n";
        this.AddedBCCRecipients.Add(selectedContact);
      }
    }
    if (string.IsNullOrWhiteSpace(this.textBoxBCC.Text))
      this.textBoxBCC.Text = bccText;
    else
      this.textBoxBCC.Text = this.textBoxBCC.Text.Trim() + "\r\n" + bccText;
  }

  private void buttonToday_Click(object sender, EventArgs e)
  {
    this.dateTimePickerDate.SelectedDate = new DateTime?(DateTime.Today);
  }

  private void numericUpDownNumber_PreviewTextInput(object sender, TextCompositionEventArgs e)
  {
    // Any typed text with a non-digit is swallowed, so minus signs and decimal points cannot be
    // typed; pasting is not covered by this handler.
    if (new Regex("^[0-9]*$").IsMatch(e.Text))
      return;
    e.Handled = true;
  }

  /// <summary>
  /// The first row of the recipient text, with all line breaks normalised to vertical tabs, is
  /// parsed into a name and title to build salutation choices. The options are the first name, the
  /// full name, then for each title the title alone if excluded. Otherwise the title is paired with
  /// the surname's last word, with the whole surname when it has several words, and with the full
  /// name. For example, first "A", last "B C", titles "Mr." and "Sir" (excluded) give "A", "A B C",
  /// "Mr. C", "Mr. B C", "Mr. A B C", "Sir".
  /// </summary>
  private void TextBoxRecipients_TextChanged(object sender, TextChangedEventArgs e)
  {
    BaseUtils.RemoveRecipientsNotInTextBox(this.AddedRecipients, this.textBoxRecipients.Text);
    string fullname = BaseUtils.GetRecipientTextFirstRow(this.textBoxRecipients.Text.Replace("\r\n", "\u000B").Replace("\r", "\u000B").Replace("\n", "\u000B"));
    if (!string.IsNullOrEmpty(fullname))
    {
      if (this.Salutations != null && this.Salutations.Count > 0)
      {
        UserFullName recipientFirstAndLastName = BaseUtils.GetFirstRecipientFirstAndLastName(fullname);
        // If the parse returns null or no salutations are configured, the combo keeps whatever
        // list it had.
        if (recipientFirstAndLastName != null)
        {
          List<string> salutationOptions = new List<string>();
          if (!string.IsNullOrEmpty(recipientFirstAndLastName.FirstName))
            salutationOptions.Add(recipientFirstAndLastName.FirstName);
          List<string> salutationsToExclude = this.GetSalutationsToExclude();
          // A title found in the text replaces the configured list, so only that title is combined
          // with the name.
          List<string> titles = !recipientFirstAndLastName.Title.IsEmpty() ? new List<string>()
          {
            recipientFirstAndLastName.Title
          } : this.Salutations;
          string firstAndLastName = (recipientFirstAndLastName.FirstName + " " + recipientFirstAndLastName.LastName).Trim();
          if (!string.IsNullOrEmpty(firstAndLastName))
            salutationOptions.Add(firstAndLastName);
          foreach (string title in titles)
          {
            if (salutationsToExclude.Count > 0 && salutationsToExclude.Contains(title))
            {
              salutationOptions.Add(title);
            }
            else
            {
              if (!string.IsNullOrEmpty(recipientFirstAndLastName.LastName))
              {
                string[] lastNameParts = recipientFirstAndLastName.LastName.Split(new char[2]
                {
                  ' ',
                  '\t'
                }, StringSplitOptions.RemoveEmptyEntries);
                if (lastNameParts != null && lastNameParts.Length != 0)
                {
                  salutationOptions.Add($"{title} {((IEnumerable<string>) lastNameParts).LastOrDefault<string>()}");
                  if (lastNameParts.Length > 1)
                    salutationOptions.Add($"{title} {recipientFirstAndLastName.LastName}");
                }
              }
              if (!string.IsNullOrEmpty(firstAndLastName))
                salutationOptions.Add($"{title} {firstAndLastName}");
            }
          }
          this.comboBoxSalutation.ItemsSource = (IEnumerable) salutationOptions;
        }
      }
    }
    else
      this.comboBoxSalutation.ItemsSource = (IEnumerable) this.Salutations;
  }

  /// <summary>
  /// Reads a comma-separated setting in the document's language, unescaping and trimming each
  /// entry. An empty or missing setting yields a copy of DefaultSalutations.
  /// </summary>
  private List<string> GetSalutations()
  {
    List<string> salutations = new List<string>();
    string setting = SettingsManager.GetSetting("Salutations", "Letters", (string) null, MLanguageUtil.ActiveDocumentLanguage);
    if (!string.IsNullOrEmpty(setting))
      salutations.AddRange(SettingsManager.UnescapeCommaCharacter(setting.Split(','))?.Select<string, string>(x => x.Trim()).ToList<string>());
    else
      salutations.AddRange((IEnumerable<string>) this.DefaultSalutations);
    return salutations;
  }

  /// <summary>
  /// Same parsing as GetSalutations, but for SalutationsToExclude, with DefaultExcludedSalutations
  /// as the fallback.
  /// </summary>
  private List<string> GetSalutationsToExclude()
  {
    List<string> salutationsToExclude = new List<string>();
    string setting = SettingsManager.GetSetting("SalutationsToExclude", "Letters", (string) null, MLanguageUtil.ActiveDocumentLanguage);
    if (!string.IsNullOrEmpty(setting))
      salutationsToExclude.AddRange(SettingsManager.UnescapeCommaCharacter(setting.Split(','))?.Select<string, string>(x => x.Trim()).ToList<string>());
    else
      salutationsToExclude.AddRange((IEnumerable<string>) this.DefaultExcludedSalutations);
    return salutationsToExclude;
  }

  private void LoadDS_Click(object sender, RoutedEventArgs e) => this.LoadAnswers(fromDS: true);

  /// <summary>
  /// Entry point for callers outside the pane. The null sender and args are never read by the OK
  /// handler.
  /// </summary>
  public void OKHandler() => this.buttonOK_Click(null, null);

  /// <summary>
  /// Drops BCC contacts whose text is no longer in the box, so the list saved with the pane matches
  /// what is shown.
  /// </summary>
  private void textBoxBCC_TextChanged(object sender, TextChangedEventArgs e)
  {
    BaseUtils.RemoveRecipientsNotInTextBox(this.AddedBCCRecipients, this.textBoxBCC.Text);
  }

  private void textBoxCC_TextChanged(object sender, TextChangedEventArgs e)
  {
    BaseUtils.RemoveRecipientsNotInTextBox(this.AddedCCRecipients, this.textBoxCC.Text);
  }

  /// <summary>
  /// Snapshots the pane through GetPaneDTO together with the inner control's AOSResult, selected
  /// entities and field values, copied as key/value answers. The combined answers are handed to the
  /// load/save implementation chosen by LoadSaveManager.
  /// </summary>
  private void SaveAnswersFile_Click(object sender, RoutedEventArgs e)
  {
    IAnswersLoadSave answersLoadSave = LoadSaveManager.CreateLoadSave();
    DataFillAnswers dataFillAnswers = new DataFillAnswers();
    dataFillAnswers.PaneDTO = this.GetPaneDTO();
    DataFillInnerUserControl content = this.MainContentControl.Content as DataFillInnerUserControl;
    dataFillAnswers.AOSResult = content.AOSResult;
    dataFillAnswers.SelectedEntities = content.SelectedEntities;
    foreach (KeyValuePair<string, string> fieldValue in content.FieldValues)
      dataFillAnswers.Answers.Add(new DataFillAnswer()
      {
        Key = fieldValue.Key,
        Value = fieldValue.Value
      });
    answersLoadSave.SaveAnswers(dataFillAnswers);
  }

  /// <summary>
  /// Being an async event handler, it resumes on the UI thread after the await. A null result or
  /// one without Answers changes nothing. The loaded pane is merged via Merge into a pane read from
  /// the current controls and then applied through LoadAnswers, and the retain button is offered.
  /// </summary>
  private async void LoadAnswersFile_Click(object sender, RoutedEventArgs e)
  {
    DataFillAnswers dataFillAnswers = await LoadSaveManager.CreateLoadSave().LoadAnswers();
    if (dataFillAnswers?.Answers == null)
      return;
    this.LoadedAnswers = dataFillAnswers;
    (this.MainContentControl.Content as DataFillInnerUserControl).ApplyValues(dataFillAnswers);
    if (dataFillAnswers.PaneDTO != null)
      this.LoadAnswers(this.GetPaneDTO().Merge(dataFillAnswers.PaneDTO));
    this.RetainAnswers.Visibility = Visibility.Visible;
  }

  private void RetainAnswers_Click(object sender, RoutedEventArgs e)
  {
    // Storing the answers in the static RetainedAnswers lets the constructor of the next pane
    // apply them.
    DataFillAnswers.RetainedAnswers = this.LoadedAnswers;
    this.RetainAnswers.Visibility = Visibility.Collapsed;
    this.DropRetainedAnswers.Visibility = Visibility.Visible;
  }

  private void DropRetainedAnswers_Click(object sender, RoutedEventArgs e)
  {
    // Retain is offered again only when this pane has answers of its own to retain.
    this.DropRetainedAnswers.Visibility = Visibility.Collapsed;
    if (this.LoadedAnswers != null)
      this.RetainAnswers.Visibility = Visibility.Visible;
    DataFillAnswers.RetainedAnswers = (DataFillAnswers) null;
  }

  private void numericUpDownNumber_LostKeyboardFocus(object sender, KeyboardFocusChangedEventArgs e)
  {
    // Typed counts sync the enclosure choice here, once focus leaves, rather than on every
    // keystroke.
    this.ChangeEnclosuresIfNeeded();
  }

  private void numericUpDownNumber_ValueChanged(
    object sender,
    RoutedPropertyChangedEventArgs<object> e)
  {
    // Only changes caused by a mouse click sync immediately. The flag is cleared afterwards so
    // typed edits wait for focus loss.
    if (!this.enclosureIsClicking)
      return;
    this.ChangeEnclosuresIfNeeded();
    this.enclosureIsClicking = false;
  }

  /// <summary>
  /// Three cases are handled. A count of exactly 1 with index 0 selected picks DefaultSingular.
  /// Crossing from 1 or less to above 1 while a non-plural item is selected picks DefaultPlural.
  /// Crossing back to 1 or less while a non-singular item is selected picks DefaultSingular. Any
  /// other change keeps the selection, and the plural state is updated in every case.
  /// </summary>
  private void ChangeEnclosuresIfNeeded()
  {
    if (this.doNotChangeSelectedEnclosure || this.enclosures == null)
      return;
    double? value = this.numericUpDownNumber.Value;
    bool isPlural = value.HasValue && value.Value > 1.0;
    if (value.HasValue && value.Value == 1.0 && this.comboBoxEnclosures.SelectedIndex == 0)
      this.comboBoxEnclosures.SelectedItem = this.enclosures.DefaultSingular;
    else if (isPlural && !this.enclosureIsPlural && !this.enclosures.PluralValues.Contains<object>(this.comboBoxEnclosures.SelectedItem))
      this.comboBoxEnclosures.SelectedItem = this.enclosures.DefaultPlural;
    else if (this.enclosureIsPlural && !isPlural && !this.enclosures.SingularValues.Contains<object>(this.comboBoxEnclosures.SelectedItem))
      this.comboBoxEnclosures.SelectedItem = this.enclosures.DefaultSingular;
    this.enclosureIsPlural = isPlural;
  }

  /// <summary>
  /// Works in the other direction: picking a singular-only item while the count is plural sets the
  /// count to 1, and picking an item in neither list sets it to 0. The guard flag keeps those
  /// writes from changing the selection back.
  /// </summary>
  private void comboBoxEnclosures_SelectionChanged(object sender, SelectionChangedEventArgs e)
  {
    if (this.enclosureIsPlural && e.AddedItems.Count > 0 && this.enclosures.SingularValues.Contains(e.AddedItems[0] as string) && !this.enclosures.PluralValues.Contains<object>(e.AddedItems[0]))
    {
      this.doNotChangeSelectedEnclosure = true;
      this.numericUpDownNumber.Value = new double?(1.0);
      this.enclosureIsPlural = false;
      this.doNotChangeSelectedEnclosure = false;
    }
    else
    {
      if (e.AddedItems.Count <= 0 || this.enclosures.SingularValues.Contains(e.AddedItems[0] as string) || this.enclosures.PluralValues.Contains<object>(e.AddedItems[0]))
        return;
      this.doNotChangeSelectedEnclosure = true;
      this.numericUpDownNumber.Value = new double?(0.0);
      this.enclosureIsPlural = false;
      this.doNotChangeSelectedEnclosure = false;
    }
  }

  private void numericUpDownNumber_MouseUp(object sender, MouseButtonEventArgs e)
  {
    this.enclosureIsClicking = false;
  }

  private void numericUpDownNumber_PreviewMouseLeftButtonDown(
    object sender,
    MouseButtonEventArgs e)
  {
    // Marks the next value change as coming from a mouse click, so
    // numericUpDownNumber_ValueChanged syncs at once.
    this.enclosureIsClicking = true;
  }

  /// <summary>
  /// "Source" holds the dragged author's index, set when the drag starts. The target index is taken
  /// before removal, so [A,B,C] with A dropped on C becomes [B,C,A], and C dropped on A becomes
  /// [C,A,B].
  /// </summary>
  private void Grid_Drop(object sender, DragEventArgs e)
  {
    int? data = e.Data.GetData("Source") as int?;
    if (!data.HasValue)
      return;
    int index = this.Authors.IndexOf((sender as Grid).DataContext as AuthorDTO);
    AuthorDTO author = this.Authors[data.Value];
    this.Authors.RemoveAt(data.Value);
    this.Authors.Insert(index, author);
  }

  /// <summary>
  /// A blank row goes just after the clicked row. If that row is not found, the blank row is added
  /// at the end.
  /// </summary>
  private void MainContAdd_Click(object sender, RoutedEventArgs e)
  {
    AuthorDTO dataContext = (sender as Button).DataContext as AuthorDTO;
    AuthorDTO authorDto = new AuthorDTO();
    if (dataContext != null)
    {
      int index = this.Authors.IndexOf(dataContext);
      if (index >= 0)
      {
        this.Authors.Insert(index + 1, authorDto);
        return;
      }
    }
    this.Authors.Add(authorDto);
  }

  private void MainContRem_Click(object sender, RoutedEventArgs e)
  {
    AuthorDTO dataContext = (sender as Button).DataContext as AuthorDTO;
    if (dataContext == null)
      return;
    // Removing the last row leaves the list empty for a moment; a blank row is then added so one
    // row always remains.
    this.Authors.Remove(dataContext);
    if (this.Authors.Count != 0)
      return;
    this.Authors.Add(new AuthorDTO());
  }

  /// <summary>
  /// The picked author replaces the clicked row in place. Cancelling, or a row no longer in the
  /// list, leaves the rows unchanged.
  /// </summary>
  private void buttonFindAuthor_Click(object sender, RoutedEventArgs e)
  {
    SelectAuthor_WPF selectAuthorWpf = new SelectAuthor_WPF();
    selectAuthorWpf.ShowDialog();
    if (!selectAuthorWpf.ResultOk)
      return;
    AuthorDTO dataContext = (sender as Button).DataContext as AuthorDTO;
    if (dataContext == null)
      return;
    int index = this.Authors.IndexOf(dataContext);
    if (index < 0)
      return;
    this.Authors.RemoveAt(index);
    this.Authors.Insert(index, selectAuthorWpf.SelectedAuthor);
  }

  /// <summary>
  /// After a 500 ms wait on a background task, it returns to the UI thread and checks the left
  /// button again. A drag starts only if the button is still held, so a plain click does not start
  /// one. Every move with the button held schedules another check, and errors from DoDragDrop are
  /// discarded.
  /// </summary>
  private void dragButton_PreviewMouseMove(object sender, MouseEventArgs e)
  {
    if (e.LeftButton != MouseButtonState.Pressed)
      return;
    Task.Factory.StartNew((Action) (() =>
    {
      Thread.Sleep(500);
      this.dispatcher.BeginInvoke((Delegate) new Action(() =>
      {
        if (e.LeftButton == MouseButtonState.Pressed)
        {
          DataObject data = new DataObject();
          data.SetData("Source", this.Authors.IndexOf((sender as Button).DataContext as AuthorDTO));
          try
          {
            DragDrop.DoDragDrop(sender as Button, data, DragDropEffects.Move);
          }
          catch (Exception)
          {
          }
          e.Handled = true;
        }
      }));
    }), CancellationToken.None);
  }

  /// <summary>
  /// Passes the call to the inner control. Nothing happens when no inner control is hosted.
  /// </summary>
  public void UpdateCustomFields()
  {
    (this.MainContentControl.Content as DataFillInnerUserControl)?.UpdateCustomFields();
  }
}
