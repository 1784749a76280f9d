using System.Collections.Generic;
using System.Drawing.Printing;
using System.Linq;
using System.Text.RegularExpressions;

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
    }

    public class MultiPrintSettings : IMultiPrintSettings
    {
        public SpecialPrinterSettings SpecialPrinterSettings { get; set; } = new SpecialPrinterSettings();
        public Dictionary<string, SpecialPaperSettings> SpecialPaperSettingsDict { get; set; } = new Dictionary<string, SpecialPaperSettings>();
        public List<PrinterGeneralSetting> PrinterBinSettings { get; set; } = new List<PrinterGeneralSetting>();
    }

    /// <summary>
    /// The user's settings over the company's (for the user's office), which fill what the user left open.
    /// </summary>
    public class ComposedMultiPrintSettings : MultiPrintSettings
    {
        public MultiPrintSettings CompanyMultiPrintSettings { get; set; }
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
        public bool Duplex { get; set; }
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
