/*
 * Dialog that edits a multi-print settings object for a Word document. It covers the paper bin and
 * duplex choices for each printer, a printer and bin for each special slot (A4, address label,
 * envelope, file copy, legal, letterhead, PDF), and printer, bin, duplex and colour for each
 * special paper type. Init fills the printer lists, shows the document's variables and picks the
 * starting printer; that printer's selection handler saves the previous printer's choices into
 * MPSettings, lists the new printer's bins and restores what is stored for it. OK writes the
 * visible page back, resolves the chosen PaperSource objects for getBins and uploads the settings.
 */
using SoldeTo.Common.Language;
using SoldeTo.Util;
using SoldeTo.VSTOAuthor;
using Microsoft.Office.Interop.Word;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Drawing.Printing;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using SoldeTo.Common;
using SoldeTo.Windows;
using Resources = SoldeTo.Properties.Resources;

namespace SoldeTo
{
    /// <summary>
    /// Interaction logic for MultiPrintSettings_WPF.xaml
    /// </summary>
    public partial class MultiPrintSettings_WPF : VelvirenWindow
    {
        /// <summary>
        /// Settings object the dialog edits in place. Printer switches and special paper switches
        /// write into it before OK is pressed, so those edits stay in this object even when the
        /// dialog is cancelled.
        /// </summary>
        public IMultiPrintSettings MPSettings { get; set; }

        /// <summary>
        /// Lets the first Printer_Combo selection (the one Init makes) skip
        /// SaveCurrentPrinterSetup, because at that point no printer's bins are loaded on the
        /// General page yet.
        /// </summary>
        public bool firstPrinterChange = true;
        /// <summary>
        /// Holds the printer whose bins the General page shows. Save and load look up that
        /// printer's entry in MPSettings.PrinterBinSettings by this name, so the name must only
        /// change after the old page has been saved.
        /// </summary>
        PrintDocument Pdocument = new PrintDocument();
        /// <summary>
        /// Collects the PaperSource objects of every printer selected during the dialog's life,
        /// since each printer change appends to it. General_OK_Click matches combo texts against
        /// it.
        /// </summary>
        List<PaperSource> ListaPS = new List<PaperSource>();

        /// <summary>
        /// Resolved paper sources returned by getBins. Each starts as an empty PaperSource; on OK
        /// it is set to the ListaPS entry whose name matches its combo, or to null when the combo
        /// text is empty.
        /// </summary>
        PaperSource General_PaperSource_AddresLabel = new PaperSource();
        PaperSource General_PaperSource_A4 = new PaperSource();
        PaperSource General_PaperSource_Envelopes = new PaperSource();
        PaperSource General_PaperSource_FileCopy = new PaperSource();
        PaperSource General_PaperSource_Letterhead1 = new PaperSource();
        PaperSource General_PaperSource_Letterhead2 = new PaperSource();
        PaperSource General_PaperSource_PlainPapper = new PaperSource();
        PaperSource General_PaperSource_Legal = new PaperSource();
        /// <summary>
        /// Word document whose variables are read in Init for display only.
        /// </summary>
        private readonly Document document;

        /// <summary>
        /// Static, so the full name of the printer chosen last survives between dialog instances,
        /// and Init preselects it the next time the dialog opens.
        /// </summary>
        public static string SelectedPrinterName;

        /// <summary>
        /// InitializeComponent must run before Init, because Init fills the controls it creates.
        /// </summary>
        public MultiPrintSettings_WPF(IMultiPrintSettings multiPrintSettings, Document document)
        {
            this.MPSettings = multiPrintSettings;
            this.document = document;
            InitializeComponent();
            Init();
        }

        /// <summary>
        /// Returns the eight resolved paper sources in a fixed order: address label, A4, envelopes,
        /// file copy, letterhead 1, letterhead 2, plain paper, legal. Before OK runs, each is still
        /// an empty PaperSource. After OK, an entry can be null.
        /// </summary>
        public List<PaperSource> getBins()
        {
            return new List<PaperSource>
            {
                General_PaperSource_AddresLabel,
                General_PaperSource_A4,
                General_PaperSource_Envelopes,
                General_PaperSource_FileCopy,
                General_PaperSource_Letterhead1,
                General_PaperSource_Letterhead2,
                General_PaperSource_PlainPapper,
                General_PaperSource_Legal
            };
        }

        /// <summary>
        /// Resolves each General combo's text to a PaperSource object, saves the visible printer
        /// page and the selected special paper type into MPSettings, uploads the settings and
        /// closes the dialog.
        /// </summary>
        public void General_OK_Click(object sender, RoutedEventArgs e)
        {
            // ListaPS can hold bins of several printers, so when two sources share a name, the
            // later one in the list wins. A combo text that matches nothing leaves its field with
            // its earlier value.
            for (int i = 0; i < ListaPS.Count; i++)
            {
                if (General_Combo_AddresLabel.Text == ListaPS[i].SourceName)
                {
                    General_PaperSource_AddresLabel = ListaPS[i];
                }
                if (General_Combo_A4.Text == ListaPS[i].SourceName)
                {
                    General_PaperSource_A4 = ListaPS[i];
                }
                if (General_Combo_Envelopes.Text == ListaPS[i].SourceName)
                {
                    General_PaperSource_Envelopes = ListaPS[i];
                }
                if (General_Combo_Legal.Text == ListaPS[i].SourceName)
                {
                    General_PaperSource_Legal = ListaPS[i];
                }
                if (General_Combo_FileCopy.Text == ListaPS[i].SourceName)
                {
                    General_PaperSource_FileCopy = ListaPS[i];
                }
                if (General_Combo_Letterhead1.Text == ListaPS[i].SourceName)
                {
                    General_PaperSource_Letterhead1 = ListaPS[i];
                }
                if (General_Combo_Letterhead2.Text == ListaPS[i].SourceName)
                {
                    General_PaperSource_Letterhead2 = ListaPS[i];
                }
                if (General_Combo_PlainPapper.Text == ListaPS[i].SourceName)
                {
                    General_PaperSource_PlainPapper = ListaPS[i];
                }
            }
            // An empty combo text means no bin was chosen for that paper, so getBins reports null
            // for it rather than a stale source.
            if (General_Combo_A4.Text == "")
                General_PaperSource_A4 = null;
            if (General_Combo_AddresLabel.Text == "")
                General_PaperSource_AddresLabel = null;
            if (General_Combo_Envelopes.Text == "")
                General_PaperSource_Envelopes = null;
            if (General_Combo_FileCopy.Text == "")
                General_PaperSource_FileCopy = null;
            if (General_Combo_Letterhead1.Text == "")
                General_PaperSource_Letterhead1 = null;
            if (General_Combo_Letterhead2.Text == "")
                General_PaperSource_Letterhead2 = null;
            if (General_Combo_PlainPapper.Text == "")
                General_PaperSource_PlainPapper = null;
            if (General_Combo_Legal.Text == "")
                General_PaperSource_Legal = null;

            // The General page is only written to MPSettings on a printer change or here, so
            // without this call the choices for the printer on screen would be lost.
            SaveCurrentPrinterSetup();
            // SpecialPaperListbox saves a paper type only when the selection moves away from it,
            // so the type still selected is saved here. The listbox may be disabled with no items,
            // in which case SelectedItem is not a string and nothing is saved.
            if(SpecialPaperListbox.SelectedItem is string)
                SaveSpecialPaper(SpecialPaperListbox.SelectedItem as string);

            #region Save settings to WebApi

            try
            {
                // Any failure in serializing, assigning or uploading is reported, and the dialog
                // still closes.
                Utils.SaveMultiPrintSettings(MPSettings);
            }
            catch
            {
                // The failure message is shown modally, and the dialog closes after it is
                // dismissed.
                var velvirenInformationWindow = new VelvirenInformationWindow(LanguageManager.GetTranslation(545, "Could not save settings to WebApi"));
                velvirenInformationWindow.ShowDialog();
            }

            #endregion

            Close();
        }

        /// <summary>
        /// Fills every list and sets the starting selections. Setting Printer_Combo.SelectedValue
        /// here raises Printer_Combo_SelectionChanged when the value matches an item, and that
        /// handler loads the General page for that printer.
        /// </summary>
        public void Init()
        {
            if(MPSettings is ComposedMultiPrintSettings)
            {
                RestoreToDefault.Visibility = Visibility.Visible;
            }

            // Item 0 of each special printer combo is a plain string and item 1 a "None" pair with
            // a null key. The selection handlers read the key through a nullable KeyValuePair
            // cast, so both of these give a null printer and leave the bin combo empty.
            Special_Combo_A4_Printer.Items.Add("Default Printer");
            Special_Combo_AddrLabel_Printer.Items.Add("Default Printer");
            Special_Combo_Envelope_Printer.Items.Add("Default Printer");
            Special_Combo_PDF_Printer.Items.Add("Create PDF document");
            Special_Combo_FileCopy_Printer.Items.Add("Default Printer");
            Special_Combo_Legal_Printer.Items.Add("Default Printer");
            Special_Combo_Letterhead_Printer.Items.Add("Default Printer");


            Special_Combo_A4_Printer.Items.Add(new KeyValuePair<string, string>(null, LanguageManager.GetTranslation(350, "None")));
            Special_Combo_AddrLabel_Printer.Items.Add(new KeyValuePair<string, string>(null, LanguageManager.GetTranslation(350, "None")));
            Special_Combo_Envelope_Printer.Items.Add(new KeyValuePair<string, string>(null, LanguageManager.GetTranslation(350, "None")));
            Special_Combo_PDF_Printer.Items.Add(new KeyValuePair<string, string>(null, LanguageManager.GetTranslation(350, "None")));
            Special_Combo_FileCopy_Printer.Items.Add(new KeyValuePair<string, string>(null, LanguageManager.GetTranslation(350, "None")));
            Special_Combo_Legal_Printer.Items.Add(new KeyValuePair<string, string>(null, LanguageManager.GetTranslation(350, "None")));
            Special_Combo_Letterhead_Printer.Items.Add(new KeyValuePair<string, string>(null, LanguageManager.GetTranslation(350, "None")));

            // Installed printer names are passed through TrimRedirected and de-duplicated, so two
            // installed names that trim to the same text appear only once in every list.
            foreach (var item in PrinterSettings.InstalledPrinters.Cast<string>()
                .Select(x => MPSettingsUtils.TrimRedirected(x))
                .Distinct())
            {

                Printer_Combo.Items.Add(item);

                Special_Combo_A4_Printer.Items.Add(new KeyValuePair<string, string>(item, item));
                Special_Combo_AddrLabel_Printer.Items.Add(new KeyValuePair<string, string>(item, item));
                Special_Combo_Envelope_Printer.Items.Add(new KeyValuePair<string, string>(item, item));
                Special_Combo_PDF_Printer.Items.Add(new KeyValuePair<string, string>(item, item));
                Special_Combo_FileCopy_Printer.Items.Add(new KeyValuePair<string, string>(item, item));
                Special_Combo_Legal_Printer.Items.Add(new KeyValuePair<string, string>(item, item));
                Special_Combo_Letterhead_Printer.Items.Add(new KeyValuePair<string, string>(item, item));
                SpecialPaperPrinter.Items.Add(item);
            }

            // Points Pdocument at the printer chosen in an earlier dialog. Otherwise it keeps the
            // system default printer that a new PrintDocument starts with.
            if (SelectedPrinterName != null)
            {
                Pdocument.PrinterSettings.DefaultPageSettings.PrinterSettings.PrinterName = 
                    SelectedPrinterName;
            }
                

            // The combo holds trimmed names, so the Pdocument name is trimmed before it is
            // matched.
            Printer_Combo.SelectedValue = MPSettingsUtils.TrimRedirected(Pdocument.PrinterSettings.DefaultPageSettings.PrinterSettings.PrinterName);
            var printerNames = MPSettingsUtils.GetPrinterNames();

            // Stored special printer names go through AddDomainNameAndServerName with the current
            // printer list before being matched to the combo values. When SpecialPrinterSettings
            // is null, null is passed for every slot.
            Special_Combo_A4_Printer.SelectedValue =
                MPSettingsUtils.AddDomainNameAndServerName(printerNames, MPSettings.SpecialPrinterSettings?.A4Printer);

            Special_Combo_AddrLabel_Printer.SelectedValue =
                MPSettingsUtils.AddDomainNameAndServerName(printerNames, MPSettings.SpecialPrinterSettings?.AddressLabelPrinter);

            Special_Combo_Envelope_Printer.SelectedValue =
                MPSettingsUtils.AddDomainNameAndServerName(printerNames, MPSettings.SpecialPrinterSettings?.EnvelopePrinter);

            Special_Combo_PDF_Printer.SelectedValue =
                MPSettingsUtils.AddDomainNameAndServerName(printerNames, MPSettings.SpecialPrinterSettings?.PdfPrinter);

            Special_Combo_FileCopy_Printer.SelectedValue =
                MPSettingsUtils.AddDomainNameAndServerName(printerNames, MPSettings.SpecialPrinterSettings?.FileCopyPrinter);

            Special_Combo_Legal_Printer.SelectedValue =
                MPSettingsUtils.AddDomainNameAndServerName(printerNames, MPSettings.SpecialPrinterSettings?.LegalPrinter);

            Special_Combo_Letterhead_Printer.SelectedValue =
                MPSettingsUtils.AddDomainNameAndServerName(printerNames, MPSettings.SpecialPrinterSettings?.LetterheadPrinter);

            // Reads the document variables the dialog shows in separate boxes. A missing variable
            // shows as empty text, except PaperType, which shows "plain".
            var envTemplateVar = Utils.GetDocumentVariable(document, "EnvTemplate");
            var labTemplateVar = Utils.GetDocumentVariable(document, "AltLabTemplate");
            var neverDuplex = Utils.GetDocumentVariable(document, "NeverDuplex");
            var paperTypeVar = Utils.GetDocumentVariable(document, "PaperType");
            var perSectionVar = Utils.GetDocumentVariable(document, "PaperTypePerSection");
            var preOverlayVar = Utils.GetDocumentVariable(document, "PreOverlayPaperType");
            var infoRouteToSpecialPtr = Utils.GetDocumentVariable(document, "InfoRouteToSpecialPtr");

            EnvTemplate_Box.Text = envTemplateVar ?? string.Empty;
            LabTemplate_Box.Text = labTemplateVar ?? string.Empty;
            NeverDuplex_Box.Text = neverDuplex ?? string.Empty;
            PaperType_Box.Text = paperTypeVar ?? "plain";
            PaperTypePerSection_Box.Text = perSectionVar ?? string.Empty;
            PreOverlayPaper_Box.Text = preOverlayVar ?? string.Empty;
            InfoRouteToSpecialPtr_Box.Text = infoRouteToSpecialPtr ?? string.Empty;

            // Names that already have their own box; every other variable is listed together in
            // OtherVariables_Box.
            var knownVariables = new List<string>
            {
                "EnvTemplate",
                "AltLabTemplate",
                "NeverDuplex",
                "PaperType",
                "PaperTypePerSection",
                "PreOverlayPaperType",
                "InfoRouteToSpecialPtr",
            };

            var otherVariables = string.Empty;

            // Each remaining variable is appended as "Name: Value; ". For variables Foo = 1 and
            // Bar = x this gives "Foo: 1; Bar: x; ".
            foreach (var variable in document.Variables.Cast<Variable>().Where(x => !knownVariables.Contains(x.Name)))
            {
                otherVariables += variable.Name + ": " + variable.Value + "; ";
            }

            OtherVariables_Box.Text = otherVariables;

            //load templates from web api
            var author = ManageUsers.CurrentAuthorSettings;
            // Requests the address label templates for the current author's company, language and
            // location. When the call returns null or an empty list, the template combo is left
            // unfilled.
            var templateList = AdminPanelWebApi.GetTemplateList(
                TemplateType.AddressLabel,
                author.CompanyId,
                author.LanguageId,
                author.LocationId);

            if (templateList != null && templateList.Any())
            {
                Utils.PopulateComboboxWithTemplateOptions(this.GeneralCombo_AddressLabelTemplateName, templateList);
                // The printer selection made above ran before the template combo had items, so the
                // template choice for the current printer is made again here now that it has them.
                var selectedPrinter = MPSettings.PrinterBinSettings.Where(x => x.Name == Pdocument.PrinterSettings.DefaultPageSettings.PrinterSettings.PrinterName).FirstOrDefault();
                var printerDefaultValue = SettingsManager.GetSetting("AddressLabelPrinterTemplate", "MultiPrint");
                this.GeneralCombo_AddressLabelTemplateName.SelectedValue = Utils.GetAddressLabelComboBoxSelectedValue(selectedPrinter, templateList, printerDefaultValue);
            }

            // Comma-separated list of special paper types. For "Blue, Green" the listbox gets
            // "Blue" and "Green". When the setting is blank, the listbox is not enabled and gets
            // no items.
            var specialPaperTypes = SettingsManager.GetSetting("SpecialPaperTypes", "MultiPrint"); //Save/Print special paper on a printer
            if (!string.IsNullOrWhiteSpace(specialPaperTypes))
            {
                SpecialPaperListbox.IsEnabled = true;
                var spt = specialPaperTypes.Split(',').Select(x => x.Trim()).ToArray();
                SpecialPaperListbox.ItemsSource = spt;
            }
        }

        /// <summary>
        /// Copies the General page and the special printer combos into MPSettings. The General
        /// values go into the PrinterBinSettings entry named after the printer that Pdocument holds
        /// at the time of the call.
        /// </summary>
        void SaveCurrentPrinterSetup()
        {
            // All writes to MPSettings in this method are bracketed by InEditMode true and false.
            MPSettings.InEditMode = true;

            var currentPrinter = MPSettings.PrinterBinSettings.Where(x => x.Name == Pdocument.PrinterSettings.DefaultPageSettings.PrinterSettings.PrinterName).FirstOrDefault();

            // First save for this printer: a new entry is created and added, so that a later
            // LoadCurrentPrinterSetup finds it by name.
            if (currentPrinter == null)
            {
                currentPrinter = new PrinterGeneralSetting();
                currentPrinter.Name = Pdocument.PrinterSettings.DefaultPageSettings.PrinterSettings.PrinterName;
                MPSettings.PrinterBinSettings.Add(currentPrinter);
            }

            // A bin combo with no selection stores null. LoadCurrentPrinterSetup then leaves that
            // combo at its first bin.
            currentPrinter.AddressLabelBin = General_Combo_AddresLabel.SelectedValue?.ToString();
            currentPrinter.A4Bin = General_Combo_A4.SelectedValue?.ToString();
            currentPrinter.A4IsDuplex = General_CheckBox_A4.IsChecked ?? false;
            currentPrinter.EnvelopesBin = General_Combo_Envelopes.SelectedValue?.ToString();
            currentPrinter.FileCopyBin = General_Combo_FileCopy.SelectedValue?.ToString();
            currentPrinter.FileCopyIsDuplex = General_CheckBox_FileCopy.IsChecked ?? false;
            currentPrinter.LegalBin = General_Combo_Legal.SelectedValue?.ToString();
            currentPrinter.LegalIsDuplex = General_CheckBox_Legal.IsChecked ?? false;
            currentPrinter.Letterhead1Bin = General_Combo_Letterhead1.SelectedValue?.ToString();
            currentPrinter.Letterhead2Bin = General_Combo_Letterhead2.SelectedValue?.ToString();
            currentPrinter.Letterhead2IsDuplex = General_CheckBox_Letterhead2.IsChecked ?? false;
            currentPrinter.PlainPaperBin = General_Combo_PlainPapper.SelectedValue?.ToString();
            currentPrinter.PlainPaperIsDuplex = General_CheckBox_PlainPapper.IsChecked ?? false;
            currentPrinter.LetterHeadOnPlain = General_CheckBox_LetterheadOnPlain.IsChecked ?? false;
            // No chosen template is stored as -1. LoadCurrentPrinterSetup applies any id other
            // than null or 0, so -1 is also passed back to the combo.
            currentPrinter.AddressLabelTemplateId = (int)(GeneralCombo_AddressLabelTemplateName.SelectedValue ?? -1);
            currentPrinter.LetterHeadPrePrinted = General_CheckBox_LetterHeadPrePrinted.IsChecked ?? false;
            currentPrinter.ForcePromptsBlackAndWhite = General_CheckBox_ForcePrompts.IsChecked ?? false;

            // Special printer and bin choices are saved only when the settings object already has
            // a SpecialPrinterSettings; otherwise those combos are not saved.
            if (MPSettings.SpecialPrinterSettings != null)
            {
            MPSettings.SpecialPrinterSettings.A4Bin = Special_Combo_A4_Bin.SelectedValue as string;
            MPSettings.SpecialPrinterSettings.A4Printer = Special_Combo_A4_Printer.SelectedValue as string;

            MPSettings.SpecialPrinterSettings.AddressLabelBin = Special_Combo_AddrLabel_Bin.SelectedValue as string;
            MPSettings.SpecialPrinterSettings.AddressLabelPrinter = Special_Combo_AddrLabel_Printer.SelectedValue as string;

            MPSettings.SpecialPrinterSettings.EnvelopeBin = Special_Combo_Envelope_Bin.SelectedValue as string;
            MPSettings.SpecialPrinterSettings.EnvelopePrinter = Special_Combo_Envelope_Printer.SelectedValue as string;

            MPSettings.SpecialPrinterSettings.FileCopyBin = Special_Combo_FileCopy_Bin.SelectedValue as string;
            MPSettings.SpecialPrinterSettings.FileCopyPrinter = Special_Combo_FileCopy_Printer.SelectedValue as string;

            MPSettings.SpecialPrinterSettings.LegalBin = Special_Combo_Legal_Bin.SelectedValue as string;
            MPSettings.SpecialPrinterSettings.LegalPrinter = Special_Combo_Legal_Printer.SelectedValue as string;

            MPSettings.SpecialPrinterSettings.Letterhead1Bin = Special_Combo_LetterHead_1st_Bin.SelectedValue as string;
            MPSettings.SpecialPrinterSettings.Letterhead2Bin = Special_Combo_LetterHead_2nd_Bin.SelectedValue as string;
            MPSettings.SpecialPrinterSettings.LetterheadPrinter = Special_Combo_Letterhead_Printer.SelectedValue as string;

            MPSettings.SpecialPrinterSettings.PdfBin = Special_Combo_PDF_Bin.SelectedValue as string;
            MPSettings.SpecialPrinterSettings.PdfPrinter = Special_Combo_PDF_Printer.SelectedValue as string;
            }

            // Remembers the full printer name for the next dialog. On a printer change this is
            // already the newly selected printer, while the bins above belong to the previous one.
            if (Printer_Combo.SelectedValue != null)
                SelectedPrinterName = MPSettingsUtils.GetFullPrinterName(MPSettingsUtils.GetPrinterNames(), Printer_Combo.SelectedValue.ToString());

            MPSettings.InEditMode = false;
        }


        /// <summary>
        /// Shows the stored choices for the printer in Pdocument. Every bin combo is first reset to
        /// its first bin, and only non-empty stored bins overwrite that.
        /// </summary>
        void LoadCurrentPrinterSetup()
        {


            var currentPrinter = MPSettings.PrinterBinSettings.Where(x => x.Name == Pdocument.PrinterSettings.DefaultPageSettings.PrinterSettings.PrinterName).FirstOrDefault();

            General_Combo_Letterhead2.SelectedIndex = General_Combo_PlainPapper.SelectedIndex = General_Combo_Letterhead1.SelectedIndex = 
            General_Combo_Legal.SelectedIndex = General_Combo_FileCopy.SelectedIndex = General_Combo_Envelopes.SelectedIndex =
                General_Combo_A4.SelectedIndex = General_Combo_AddresLabel.SelectedIndex = 0;

            // Rebuilds the template list from the combo's own items. During Init this list is
            // empty, because the combo is filled afterwards.
            var templateList = GeneralCombo_AddressLabelTemplateName.Items.Cast<ComboboxItem>().Select(x => new Common.Models.TemplateListModel
            {
                Name = x.Text,
                Id = (int)x.Value
            }).ToList();

            this.GeneralCombo_AddressLabelTemplateName.SelectedValue =
                Utils.GetAddressLabelComboBoxSelectedValue(currentPrinter, templateList, 
                SettingsManager.GetSetting("AddressLabelPrinterTemplate", "MultiPrint"));

            // Global fallbacks: the pre-printed one is used when the printer entry has no value of
            // its own, and both are used when the printer has no entry at all.
            bool letterheadPrePrinted = SettingsManager.GetSettingAsBool("LetterheadIsPrePrintedOnThisPrinter");
            bool ForcePrompts = SettingsManager.GetSettingAsBool("ForcePromptsToBlackOnThisPrinter", "MultiPrint", true);

            if (currentPrinter != null)
            {
                if (!string.IsNullOrEmpty(currentPrinter.AddressLabelBin))
                    General_Combo_AddresLabel.SelectedValue = currentPrinter.AddressLabelBin;
                if (!string.IsNullOrEmpty(currentPrinter.A4Bin))
                    General_Combo_A4.SelectedValue = currentPrinter.A4Bin;
                if (!string.IsNullOrEmpty(currentPrinter.EnvelopesBin))
                    General_Combo_Envelopes.SelectedValue = currentPrinter.EnvelopesBin;
                if (!string.IsNullOrEmpty(currentPrinter.FileCopyBin))
                    General_Combo_FileCopy.SelectedValue = currentPrinter.FileCopyBin;
                if (!string.IsNullOrEmpty(currentPrinter.LegalBin))
                    General_Combo_Legal.SelectedValue = currentPrinter.LegalBin;
                if (!string.IsNullOrEmpty(currentPrinter.Letterhead1Bin))
                    General_Combo_Letterhead1.SelectedValue = currentPrinter.Letterhead1Bin;
                if (!string.IsNullOrEmpty(currentPrinter.Letterhead2Bin))
                    General_Combo_Letterhead2.SelectedValue = currentPrinter.Letterhead2Bin;
                if (!string.IsNullOrEmpty(currentPrinter.PlainPaperBin))
                    General_Combo_PlainPapper.SelectedValue = currentPrinter.PlainPaperBin;
                if (!string.IsNullOrEmpty(currentPrinter.AddressLabelBin))
                    General_Combo_AddresLabel.SelectedValue = currentPrinter.AddressLabelBin;
                if (currentPrinter?.AddressLabelTemplateId != null && currentPrinter?.AddressLabelTemplateId != 0)
                    GeneralCombo_AddressLabelTemplateName.SelectedValue = currentPrinter.AddressLabelTemplateId;
                General_CheckBox_A4.IsChecked = currentPrinter.A4IsDuplex ?? false;
                General_CheckBox_FileCopy.IsChecked = currentPrinter.FileCopyIsDuplex ?? false;
                General_CheckBox_ForcePrompts.IsChecked = currentPrinter.ForcePromptsBlackAndWhite ?? false;
                General_CheckBox_Legal.IsChecked = currentPrinter.LegalIsDuplex ?? false;
                General_CheckBox_LetterheadOnPlain.IsChecked = currentPrinter.LetterHeadOnPlain ?? false;
                General_CheckBox_Letterhead2.IsChecked = currentPrinter.Letterhead2IsDuplex ?? false;

                // A null LetterHeadPrePrinted means this printer has never had its own value, so
                // the global setting is used. An explicit false overrides that setting.
                if (currentPrinter.LetterHeadPrePrinted == null)
                    General_CheckBox_LetterHeadPrePrinted.IsChecked = letterheadPrePrinted;
                else
                    General_CheckBox_LetterHeadPrePrinted.IsChecked = currentPrinter.LetterHeadPrePrinted ?? false;
                General_CheckBox_PlainPapper.IsChecked = currentPrinter.PlainPaperIsDuplex ?? false;
            }
            else
            {
                // A printer without an entry gets all duplex and plain-paper options cleared, and
                // the pre-printed and force-prompts boxes taken from the global settings.
                General_CheckBox_A4.IsChecked = false;
                General_CheckBox_FileCopy.IsChecked = false;
                General_CheckBox_Legal.IsChecked = false;
                General_CheckBox_LetterheadOnPlain.IsChecked = false;
                General_CheckBox_Letterhead2.IsChecked = false;
                General_CheckBox_PlainPapper.IsChecked = false;
                General_CheckBox_LetterHeadPrePrinted.IsChecked = letterheadPrePrinted;
                General_CheckBox_ForcePrompts.IsChecked = ForcePrompts;
            }
        }

        /// <summary>
        /// Switches the General page to the newly selected printer. The old page is saved while
        /// Pdocument still names the old printer; only then is Pdocument switched, the bin lists
        /// refilled and the new printer's stored choices loaded.
        /// </summary>
        private void Printer_Combo_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (firstPrinterChange) 
            { 
                firstPrinterChange = false; 
            }
            else
            {
                SaveCurrentPrinterSetup();
            }
            #region Set Printer
            // Converts the trimmed display name back to the full printer name. Bins and the
            // settings lookup use this full name.
            Pdocument.PrinterSettings.PrinterName = MPSettingsUtils.GetFullPrinterName(MPSettingsUtils.GetPrinterNames(), Printer_Combo.SelectedItem.ToString());

            #endregion
            #region Empty lists value
            // Cleared so that bins of the previous printer do not remain next to the new ones.
            General_Combo_AddresLabel.Items.Clear();
            General_Combo_A4.Items.Clear();
            General_Combo_Envelopes.Items.Clear();
            General_Combo_FileCopy.Items.Clear();
            General_Combo_Legal.Items.Clear();
            General_Combo_Letterhead1.Items.Clear();
            General_Combo_Letterhead2.Items.Clear();
            General_Combo_PlainPapper.Items.Clear();
            #endregion
            #region Insert in lists Bins

            // Runs BinTranslator on MPSettings for the new printer before its bins are listed and
            // the stored choices are loaded.
            BinTranslator.Instance.TranslatePrinterListSettings(MPSettings, Pdocument.PrinterSettings.PrinterName);

            List<string> ListNames = new List<string>();
            // The bins are appended to ListaPS as well, which is never cleared, so OK can resolve
            // names from any printer shown during this dialog.
            foreach (PaperSource item in Util.PrinterBinUtils.GetPrinterBins(Pdocument.PrinterSettings.PrinterName))
            {
                ListNames.Add(item.SourceName);
                ListaPS.Add(item);
            }

            foreach (string item in ListNames)
            {
                General_Combo_AddresLabel.Items.Add(item);
                General_Combo_A4.Items.Add(item);
                General_Combo_Envelopes.Items.Add(item);
                General_Combo_FileCopy.Items.Add(item);
                General_Combo_Legal.Items.Add(item);
                General_Combo_Letterhead1.Items.Add(item);
                General_Combo_Letterhead2.Items.Add(item);
                General_Combo_PlainPapper.Items.Add(item);
            }
            #endregion

            // Must run after the combos are refilled, because it selects stored bin names by value
            // and those names must already be items.
            LoadCurrentPrinterSetup();
        }

        /// <summary>
        /// Closes without saving the visible page or uploading. Edits already written into
        /// MPSettings by printer or paper type switches are not undone.
        /// </summary>
        private void General_Cancel_Click(object sender, RoutedEventArgs e)
        {
            this.Close();
        }

        #region Changes Printer ComboBox

        private void Special_Combo_A4_Printer_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            Special_Combo_Custom_Printer_SelectionChanged(Special_Combo_A4_Bin, (Special_Combo_A4_Printer.SelectedItem as KeyValuePair<string, string>?)?.Key);
        }

        private void Special_Combo_AddrLabel_Printer_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            Special_Combo_Custom_Printer_SelectionChanged(Special_Combo_AddrLabel_Bin, (Special_Combo_AddrLabel_Printer.SelectedItem as KeyValuePair<string, string>?)?.Key);
        }

        private void Special_Combo_Envelope_Printer_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            Special_Combo_Custom_Printer_SelectionChanged(Special_Combo_Envelope_Bin, (Special_Combo_Envelope_Printer.SelectedItem as KeyValuePair<string, string>?)?.Key);
        }

        private void Special_Combo_FileCopy_Printer_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            Special_Combo_Custom_Printer_SelectionChanged( Special_Combo_FileCopy_Bin, (Special_Combo_FileCopy_Printer.SelectedItem as KeyValuePair<string, string>?)?.Key);
        }

        private void Special_Combo_Legal_Printer_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            Special_Combo_Custom_Printer_SelectionChanged(Special_Combo_Legal_Bin, (Special_Combo_Legal_Printer.SelectedItem as KeyValuePair<string, string>?)?.Key);
        }

        private void Special_Combo_PDF_Printer_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            Special_Combo_Custom_Printer_SelectionChanged(Special_Combo_PDF_Bin, (Special_Combo_PDF_Printer.SelectedItem as KeyValuePair<string, string>?)?.Key);
        }

        /// <summary>
        /// One letterhead printer feeds both the first-page and the second-page bin combo.
        /// </summary>
        private void Special_Combo_Letterhead_Printer_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            Special_Combo_Custom_Printer_SelectionChanged(Special_Combo_LetterHead_1st_Bin, (Special_Combo_Letterhead_Printer.SelectedItem as KeyValuePair<string, string>?)?.Key);
            Special_Combo_Custom_Printer_SelectionChanged(Special_Combo_LetterHead_2nd_Bin, (Special_Combo_Letterhead_Printer.SelectedItem as KeyValuePair<string, string>?)?.Key);
        }

        /// <summary>
        /// Refills both special paper bin combos and sets the colour box from the new printer. The
        /// items here are plain strings, so the selected item is passed as it is.
        /// </summary>
        private void SpecialPaperPrinter_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            Special_Combo_Custom_Printer_SelectionChanged(SpecialPaperBin1, SpecialPaperPrinter.SelectedItem);
            Special_Combo_Custom_Printer_SelectionChanged(SpecialPaperBin2, SpecialPaperPrinter.SelectedItem);
            Special_Combo_Custom_Printer_SelectionChanged_Color(SpecialPaperColor, SpecialPaperPrinter.SelectedItem);
        }

        /// <summary>
        /// Lists "Printer Default Bin" followed by the bins of the given printer, then selects a
        /// stored bin or the printer's default source. A null or empty printer name only empties
        /// the list.
        /// </summary>
        private void Special_Combo_Custom_Printer_SelectionChanged(ComboBox comboBoxBin, object printerName)
        {
            if (string.IsNullOrEmpty(printerName?.ToString()))
            {
                comboBoxBin.Items.Clear();
                return;
            }
            comboBoxBin.Items.Clear();

            List<string> ListNames = new List<string>();

            ListNames.Add("Printer Default Bin");

            // The name shown in the combo is trimmed, so it is mapped back to the full name before
            // the bins are queried.
            var printerFullName = MPSettingsUtils.GetFullPrinterName(MPSettingsUtils.GetPrinterNames(), printerName.ToString());
            var paperSourceCollection = Util.PrinterBinUtils.GetPrinterBins(printerFullName);
            if (paperSourceCollection != null)
            {
                for (int i = 0; i < paperSourceCollection.Count; i++)
                {
                    ListNames.Add(paperSourceCollection[i].SourceName);
                }
            }

            foreach (string item in ListNames)
            {
                comboBoxBin.Items.Add(item);
            }
            if (MPSettings.SpecialPrinterSettings != null)
            {
                // The stored bin is chosen by the combo's Name, so a renamed control silently
                // loses its saved bin. The special paper bin combos match no case and fall through
                // to the index 0 check below.
                switch (comboBoxBin.Name)
                {
                    case "Special_Combo_A4_Bin":
                        comboBoxBin.SelectedValue = MPSettings.SpecialPrinterSettings.A4Bin;
                        break;
                    case "Special_Combo_AddrLabel_Bin":
                        comboBoxBin.SelectedValue = MPSettings.SpecialPrinterSettings.AddressLabelBin;
                        break;
                    case "Special_Combo_Envelope_Bin":
                        comboBoxBin.SelectedValue = MPSettings.SpecialPrinterSettings.EnvelopeBin;
                        break;
                    case "Special_Combo_FileCopy_Bin":
                        comboBoxBin.SelectedValue = MPSettings.SpecialPrinterSettings.FileCopyBin;
                        break;
                    case "Special_Combo_Legal_Bin":
                        comboBoxBin.SelectedValue = MPSettings.SpecialPrinterSettings.LegalBin;
                        break;
                    case "Special_Combo_PDF_Bin":
                        comboBoxBin.SelectedValue = MPSettings.SpecialPrinterSettings.PdfBin;
                        break;
                    case "Special_Combo_LetterHead_1st_Bin":
                        comboBoxBin.SelectedValue = MPSettings.SpecialPrinterSettings.Letterhead1Bin;
                        break;
                    case "Special_Combo_LetterHead_2nd_Bin":
                        comboBoxBin.SelectedValue = MPSettings.SpecialPrinterSettings.Letterhead2Bin;
                        break;
                }
            }
            else
            {
                // With no special settings stored, the printer's own default paper source is
                // preselected.
                PrinterSettings printerSettings = new PrinterSettings();
                
                printerSettings.PrinterName = printerFullName;
                comboBoxBin.SelectedValue = printerSettings.DefaultPageSettings.PaperSource.SourceName;
            }
            // A stored or default bin name that is not in the list leaves no selection, so
            // "Printer Default Bin" at index 0 is chosen. For example, SpecialPaperBin1 always
            // lands here and shows "Printer Default Bin".
            if (comboBoxBin.SelectedValue == null)
            {
                comboBoxBin.SelectedIndex = 0;
            }
        }

        /// <summary>
        /// Colour is assumed available, and the box is ticked. It is changed only when
        /// PrinterSettings reports the printer as valid, and then it follows SupportsColor.
        /// </summary>
        private void Special_Combo_Custom_Printer_SelectionChanged_Color(CheckBox color, object printerName)
        {
            if (printerName == null)
            {
                return;
            }
            color.IsChecked = true;
            PrinterSettings printerSettings = new PrinterSettings();
            printerSettings.PrinterName = printerName.ToString();
            if (printerSettings.IsValid)
                color.IsChecked = printerSettings.SupportsColor;
        }

        #endregion

        #region Special paper tab

        /// <summary>
        /// Saves the paper type being left before showing the new one. The removed item is the
        /// previous type, and its values are still in the controls.
        /// </summary>
        private void SpecialPaperListbox_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (e.RemovedItems.Count > 0)
            {
                var oldSpecialPaperType = e.RemovedItems.Cast<string>().First();
                SaveSpecialPaper(oldSpecialPaperType);
            }

            var specialPaperType = SpecialPaperListbox.SelectedItem as string;
            // When no dictionary exists yet, an empty one is created and the controls keep their
            // current values for the new type.
            if (MPSettings.SpecialPaperSettingsDict != null)
            {
                if (MPSettings.SpecialPaperSettingsDict.TryGetValue(specialPaperType, out var sps))
                {
                    // The printer must be set first: that raises
                    // SpecialPaperPrinter_SelectionChanged, which refills both bin lists and
                    // selects index 0. Only then can the stored bins be selected.
                    SpecialPaperPrinter.SelectedItem = MPSettingsUtils.AddDomainNameAndServerName(MPSettingsUtils.GetPrinterNames(), sps.Printer);
                    SpecialPaperBin1.SelectedItem = sps.Bin1;
                    SpecialPaperBin2.SelectedItem = sps.Bin2;
                    // A stored null duplex shows as index 0.
                    SpecialPaperDuplex.SelectedIndex = sps.Duplex ?? default;
                    SpecialPaperColor.IsChecked = sps.Color;
                }
                else
                {
                    // A type with no stored settings shows no printer, bins or duplex choice, with
                    // colour ticked.
                    SpecialPaperPrinter.SelectedIndex = -1;
                    SpecialPaperBin1.SelectedIndex = -1;
                    SpecialPaperBin2.SelectedIndex = -1;
                    SpecialPaperDuplex.SelectedIndex = -1;
                    SpecialPaperColor.IsChecked = true;
                }
            }
            else
            {
                MPSettings.InEditMode = true;
                MPSettings.SpecialPaperSettingsDict = new Dictionary<string, SpecialPaperSettings>();
                MPSettings.InEditMode = false;
            }
        }

        /// <summary>
        /// Stores the current special paper controls under the given type, replacing any earlier
        /// entry. A blank or whitespace type stores nothing. The duplex entry is the combo index,
        /// -1 when nothing is selected.
        /// </summary>
        private void SaveSpecialPaper(string oldSpecialPaperType)
        {
            MPSettings.InEditMode = true;
            if (!string.IsNullOrWhiteSpace(oldSpecialPaperType))
            {
                if (MPSettings.SpecialPaperSettingsDict == null)
                    MPSettings.SpecialPaperSettingsDict = new Dictionary<string, SpecialPaperSettings>();
                var sps = new SpecialPaperSettings
                {
                    Printer = SpecialPaperPrinter.SelectedItem as string,
                    Bin1 = SpecialPaperBin1.SelectedItem as string,
                    Bin2 = SpecialPaperBin2.SelectedItem as string,
                    Duplex = SpecialPaperDuplex.SelectedIndex,
                    Color = SpecialPaperColor.IsChecked ?? false,
                };

                MPSettings.SpecialPaperSettingsDict[oldSpecialPaperType] = sps;
            }
            MPSettings.InEditMode = false;
        }

        #endregion

        //restore to company defaults
        private void RestoreToDefault_Click(object sender, RoutedEventArgs e)
        {
            // Only a ComposedMultiPrintSettings can be restored, which is also why Init only shows
            // the button for that type.
            if (MPSettings is ComposedMultiPrintSettings)
            {
                VelvirenConfirmationWindow window = new VelvirenConfirmationWindow(
                    LanguageManager.GetTranslation(811,
                    "Do you want to delete the personal MultiPrint settings and restore to company default settings?"),
                    LanguageManager.GetTranslation(810, "Restore to Company Defaults"), MessageBoxButton.YesNo);
                window.ShowDialog();
                // Any answer other than Yes leaves the settings and the dialog open and unchanged.
                if (window.Result == MessageBoxResult.Yes)
                {
                    ((MPSettings as ComposedMultiPrintSettings)).RestoreToCompanyDefault();
                    #region Save settings to WebApi
                    try
                    {
                        // After the company defaults are restored, the value of
                        // RestoreToDefaultWhereSame is serialized as JSON. Then the add-in's
                        // settings are replaced, and the JSON is uploaded as the
                        // "MultiPrintSettings" custom setting, keyed by the processor id.
                        var settingsString = JsonConvert.SerializeObject(MPSettings.RestoreToDefaultWhereSame());

                        ThisAddIn.Instance.MPSettings = MPSettings;
                        AdminPanelWebApi.UpdateCustomSetting(Utils.GetProcessorId(),
                            "MultiPrintSettings",
                            settingsString);
                    }
                    catch
                    {
                        // Upload failure is reported with a plain MessageBox, and the dialog still
                        // closes afterwards.
                        MessageBox.Show(LanguageManager.GetTranslation(545, "Could not save settings to WebApi"));
                    }
                    #endregion

                    Close();
                }
            }
        }
    }
}
