using System.Collections.Generic;
using System.Drawing.Printing;
using System.Linq;
using System.Text.RegularExpressions;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace SoldeTo.Util
{
    /// <summary>
    /// The printers and paper bins a multi-print sends each kind of copy to.
    /// </summary>
    public interface IMultiPrintSettings
    {
        SpecialPrinterSettings SpecialPrinterSettings { get; set; }
        Dictionary<string, SpecialPaperSettings> SpecialPaperSettingsDict { get; set; }
        List<PrinterGeneralSetting> PrinterBinSettings { get; set; }
        /// <summary>
        /// Set while a window writes the settings.
        /// </summary>
        bool InEditMode { get; set; }
        /// <summary>
        /// The settings to store for the user: what differs from the defaults.
        /// </summary>
        MultiPrintSettings RestoreToDefaultWhereSame();
    }

    public class MultiPrintSettings : IMultiPrintSettings
    {
        public SpecialPrinterSettings SpecialPrinterSettings { get; set; } = new SpecialPrinterSettings();
        public Dictionary<string, SpecialPaperSettings> SpecialPaperSettingsDict { get; set; } = new Dictionary<string, SpecialPaperSettings>();
        public List<PrinterGeneralSetting> PrinterBinSettings { get; set; } = new List<PrinterGeneralSetting>();
        [JsonIgnore]
        public bool InEditMode { get; set; }

        /// <summary>
        /// Settings of their own have no defaults under them: all of them are stored.
        /// </summary>
        public virtual MultiPrintSettings RestoreToDefaultWhereSame()
        {
            return this;
        }
    }

    /// <summary>
    /// The user's settings over the company's (for the user's office), which fill what the user left open.
    /// </summary>
    public class ComposedMultiPrintSettings : MultiPrintSettings
    {
        public MultiPrintSettings CompanyMultiPrintSettings { get; set; }

        /// <summary>
        /// A copy without the values the company settings hold too: printers are matched by
        /// name, special papers by type, so only the user's own choices are stored.
        /// </summary>
        public override MultiPrintSettings RestoreToDefaultWhereSame()
        {
            JObject own = JObject.FromObject(new MultiPrintSettings { SpecialPrinterSettings = SpecialPrinterSettings, SpecialPaperSettingsDict = SpecialPaperSettingsDict, PrinterBinSettings = PrinterBinSettings });
            if (CompanyMultiPrintSettings != null)
            {
                JObject company = JObject.FromObject(CompanyMultiPrintSettings);
                RemoveSame(own[nameof(SpecialPrinterSettings)] as JObject, company[nameof(SpecialPrinterSettings)] as JObject);
                foreach (JProperty paper in (own[nameof(SpecialPaperSettingsDict)] as JObject)?.Properties().ToList() ?? new List<JProperty>())
                {
                    if (JToken.DeepEquals(paper.Value, company[nameof(SpecialPaperSettingsDict)]?[paper.Name])) paper.Remove();
                }
                foreach (JObject printer in (own[nameof(PrinterBinSettings)] as JArray)?.OfType<JObject>() ?? Enumerable.Empty<JObject>())
                {
                    RemoveSame(printer, (company[nameof(PrinterBinSettings)] as JArray)?.OfType<JObject>().FirstOrDefault(p => (string)p["Name"] == (string)printer["Name"]), "Name");
                }
            }
            return own.ToObject<MultiPrintSettings>();
        }

        private static void RemoveSame(JObject own, JObject company, string keep = null)
        {
            if (own == null || company == null) return;
            foreach (JProperty value in own.Properties().Where(p => p.Name != keep && JToken.DeepEquals(p.Value, company[p.Name])).ToList())
            {
                value.Value = JValue.CreateNull();
            }
        }

        /// <summary>
        /// The user's stored settings (what RestoreToDefaultWhereSame kept; null when none) over the
        /// company's: each value the user left open, and each printer or special paper the user has
        /// not, takes the company's.
        /// </summary>
        public static ComposedMultiPrintSettings Compose(string own, MultiPrintSettings company)
        {
            JObject mine = own == null ? new JObject() : JObject.Parse(own);
            JObject theirs = JObject.FromObject(company ?? new MultiPrintSettings());
            Fill(mine, theirs);
            foreach (JObject printer in (theirs[nameof(PrinterBinSettings)] as JArray)?.OfType<JObject>() ?? Enumerable.Empty<JObject>())
            {
                JObject match = (mine[nameof(PrinterBinSettings)] as JArray).OfType<JObject>().FirstOrDefault(p => (string)p["Name"] == (string)printer["Name"]);
                if (match == null) ((JArray)mine[nameof(PrinterBinSettings)]).Add(printer.DeepClone());
                else Fill(match, printer);
            }
            ComposedMultiPrintSettings composed = mine.ToObject<ComposedMultiPrintSettings>();
            composed.CompanyMultiPrintSettings = company;
            return composed;
        }

        private static void Fill(JObject own, JObject company)
        {
            foreach (JProperty value in company.Properties())
            {
                if (own[value.Name] == null || own[value.Name].Type == JTokenType.Null) own[value.Name] = value.Value.DeepClone();
                else if (own[value.Name] is JObject inner && value.Value is JObject companyInner) Fill(inner, companyInner);
            }
        }

        /// <summary>
        /// Drops the user's own settings: the company's apply again.
        /// </summary>
        public void RestoreToCompanyDefault()
        {
            MultiPrintSettings copy = JsonConvert.DeserializeObject<MultiPrintSettings>(JsonConvert.SerializeObject(CompanyMultiPrintSettings ?? new MultiPrintSettings()));
            SpecialPrinterSettings = copy.SpecialPrinterSettings ?? new SpecialPrinterSettings();
            SpecialPaperSettingsDict = copy.SpecialPaperSettingsDict ?? new Dictionary<string, SpecialPaperSettings>();
            PrinterBinSettings = copy.PrinterBinSettings ?? new List<PrinterGeneralSetting>();
        }
    }

    /// <summary>
    /// The printer and bin of each special kind of copy.
    /// </summary>
    public class SpecialPrinterSettings
    {
        public string A4Printer { get; set; }
        public string A4Bin { get; set; }
        public string AddressLabelPrinter { get; set; }
        public string AddressLabelBin { get; set; }
        public string EnvelopePrinter { get; set; }
        public string EnvelopeBin { get; set; }
        public string PdfPrinter { get; set; }
        public string PdfBin { get; set; }
        public string FileCopyPrinter { get; set; }
        public string FileCopyBin { get; set; }
        public string LegalPrinter { get; set; }
        public string LegalBin { get; set; }
        public string LetterheadPrinter { get; set; }
        public string Letterhead1Bin { get; set; }
        public string Letterhead2Bin { get; set; }
    }

    /// <summary>
    /// A firm-defined paper: the printer, the bins of its first and further pages, colour and duplex.
    /// </summary>
    public class SpecialPaperSettings
    {
        public string Printer { get; set; }
        public string Bin1 { get; set; }
        public string Bin2 { get; set; }
        public bool Color { get; set; }
        /// <summary>
        /// 0 simplex, 1 duplex; null when not chosen.
        /// </summary>
        public int? Duplex { get; set; }
    }

    /// <summary>
    /// The bins of one printer for each kind of paper.
    /// </summary>
    public class PrinterGeneralSetting
    {
        public string Name { get; set; }
        public string PlainPaperBin { get; set; }
        public string A4Bin { get; set; }
        public string AddressLabelBin { get; set; }
        public string EnvelopesBin { get; set; }
        public string FileCopyBin { get; set; }
        public string LegalBin { get; set; }
        public string Letterhead1Bin { get; set; }
        public string Letterhead2Bin { get; set; }
        public bool? A4IsDuplex { get; set; }
        public bool? FileCopyIsDuplex { get; set; }
        public bool? LegalIsDuplex { get; set; }
        public bool? Letterhead2IsDuplex { get; set; }
        public bool? PlainPaperIsDuplex { get; set; }
        public bool? LetterHeadOnPlain { get; set; }
        /// <summary>
        /// Null when this printer never stored it: the company setting applies.
        /// </summary>
        public bool? LetterHeadPrePrinted { get; set; }
        public bool? ForcePromptsBlackAndWhite { get; set; }
        public int? AddressLabelTemplateId { get; set; }
    }

    public static class MPSettingsUtils
    {
        public static List<string> GetPrinterNames()
        {
            return PrinterSettings.InstalledPrinters.Cast<string>().ToList();
        }

        /// <summary>
        /// A printer name without the " (redirected 2)" a remote session adds.
        /// </summary>
        public static string TrimRedirected(string printerName)
        {
            return printerName == null ? null : Regex.Replace(printerName, @"\s*\(redirected( \d+)?\)$", "", RegexOptions.IgnoreCase);
        }

        /// <summary>
        /// The installed printer a stored name means: the same name, or the same printer on a
        /// server ("\\server\name") or redirected into this session; null when none is installed.
        /// </summary>
        public static string GetFullPrinterName(List<string> installedPrinters, string printerName)
        {
            if (string.IsNullOrWhiteSpace(printerName)) return null;
            string wanted = ShortName(printerName);
            return installedPrinters.FirstOrDefault(p => p == printerName)
                ?? installedPrinters.FirstOrDefault(p => string.Equals(ShortName(p), wanted, System.StringComparison.OrdinalIgnoreCase));
        }

        /// <summary>
        /// The installed printer's full name (with server or domain) for a stored name, or the
        /// stored name when no installed printer matches.
        /// </summary>
        public static string AddDomainNameAndServerName(List<string> installedPrinters, string printerName)
        {
            return GetFullPrinterName(installedPrinters, printerName) ?? printerName;
        }

        private static string ShortName(string printerName)
        {
            string trimmed = TrimRedirected(printerName);
            int slash = trimmed.LastIndexOf('\\');
            return slash >= 0 ? trimmed.Substring(slash + 1) : trimmed;
        }
    }

    public static class PrinterBinUtils
    {
        /// <summary>
        /// The paper sources (bins) of an installed printer.
        /// </summary>
        public static PrinterSettings.PaperSourceCollection GetPrinterBins(string printerName)
        {
            var settings = new PrinterSettings { PrinterName = printerName };
            return settings.IsValid ? settings.PaperSources : null;
        }
    }
}
