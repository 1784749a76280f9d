/*
 * Rewrites the printer bin (paper tray) names stored in print settings so that they match the
 * names the target printer reports in the Windows install language. A JSON table read once from
 * the settings maps each language code to numbered bin names. A stored name is matched against the
 * other languages, and the matching index is looked up in the install language. The translated
 * name is used only if the current printer lists it. Callers must set CurrentPrinterName before
 * each TranslateBin call. Printer bin lists and name lookups are cached on the shared Instance.
 */
using System;
using System.Collections.Generic;
using System.Drawing.Printing;
using System.Globalization;
using System.Linq;
using SoldeTo.Util;
using Newtonsoft.Json;

namespace SoldeTo
{
    public class BinTranslator
    {
        /// <summary>
        /// Shared instance, so every cache below lasts as long as the process that uses it.
        /// </summary>
        public static BinTranslator Instance = new BinTranslator();
        private bool attempted;
        private bool binsGenerated;
        private string currentPrinterName;
        private List<string> currentPrinterBins = new List<string>(); // they are locale-relevant, and needed every run
        /// <summary>
        /// Keyed by the exact bin name passed in. Differently cased spellings of one bin therefore
        /// get separate entries, even though the matching inside ignores case.
        /// </summary>
        private Dictionary<string, List<KeyValuePair<int, string>>> translationIndexesCache = new Dictionary<string, List<KeyValuePair<int, string>>>(); // they are locale-independent, and stay in cache even between prints
        public Dictionary<string, List<string>> printerBins = new Dictionary<string, List<string>>(); //Dictionary containing printer name as key and printer bins as value
        private List<string> installedPrinters;
        /// <summary>
        /// Printer names whose company bin settings were already rewritten, so the same settings
        /// are never translated twice.
        /// </summary>
        private List<string> alreadyTranslatedPrinterSettings = new List<string>();

        /// <summary>
        /// Outer key is a two-letter language code, inner key is an index that names the same
        /// physical bin in every language. For example, index 3 under "en" and index 3 under "fr"
        /// are the same tray.
        /// </summary>
        private Dictionary<string, Dictionary<int, string>> translations;

        public List<string> InstalledPrinters
        {
            get
            {
                if (installedPrinters == null)
                {
                    installedPrinters = MPSettingsUtils.GetPrinterNames();
                }

                return installedPrinters;
            }
        }

        private List<string> CurrentPrinterBins
        {
            // Uses the cached list if one exists. Otherwise it queries the printer once and stores
            // the result, even an empty list when the printer cannot be resolved, so a missing
            // printer is not queried again. With no printer selected it returns an empty list that
            // is not cached.
            get
            {
                if (currentPrinterName != null)
                {
                    if (printerBins.TryGetValue(currentPrinterName, out var value))
                    {
                        currentPrinterBins = value;
                    }
                    else if (!binsGenerated)
                    {
                        var fullPrinterName = MPSettingsUtils.GetFullPrinterName(InstalledPrinters, currentPrinterName);
                        if (fullPrinterName != null)
                        {
                            currentPrinterBins = PrinterBinUtils.GetPrinterBins(fullPrinterName)?.Cast<PaperSource>().Select(x => x.SourceName)
                                .ToList() ?? new List<string>();
                        }
                        else
                        {
                            currentPrinterBins = new List<string>();
                        }
                        printerBins[currentPrinterName] = currentPrinterBins;

                        binsGenerated = true;
                    }

                    return currentPrinterBins;
                }

                return new List<string>();
            }
        }

        private string CurrentPrinterName
        {
            // Changing printers clears binsGenerated, so the next bin lookup loads bins for the
            // new printer. It is set again right away if that printer's bins are already cached.
            set
            {
                currentPrinterName = value;
                binsGenerated = false;
                if (currentPrinterName != null && printerBins.ContainsKey(currentPrinterName))
                {
                    binsGenerated = true;
                }
            }
        }

        private Dictionary<string, Dictionary<int, string>> Translations
        {
            // Read at most once: attempted stays true even when the setting is missing or
            // deserialisation throws, so later calls return null and translation is skipped.
            get
            {
                if (!attempted && translations == null)
                {
                    attempted = true;

                    string binTranslationsValue = SettingsManager.GetSetting("BinTranslations", "MultiPrint");

                    if (binTranslationsValue != null)
                    {
                        translations = JsonConvert.DeserializeObject<Dictionary<string, Dictionary<int, string>>>(binTranslationsValue);
                    }
                }

                return translations;
            }
        }

        private string WindowsUILanguage
        {
            // InstalledUICulture is the language of the Windows installation, not the current
            // user's UI or thread culture.
            get { return CultureInfo.InstalledUICulture.TwoLetterISOLanguageName; }
        }

        /// <summary>
        /// Returns the input unchanged unless the table has an entry for the install language.
        /// Example: "Tray 1" matches index 2 under "en" while Windows is "de". The "de" entry at
        /// index 2 is returned only if the current printer lists it. Otherwise the next match is
        /// tried, and finally the original name is kept.
        /// </summary>
        private string TranslateBin(string binName)
        {
            if (Translations != null && !string.IsNullOrWhiteSpace(binName) && Translations.TryGetValue(WindowsUILanguage, out var _))
            {
                foreach (var indexAndLang in FindTranslationIndexes(binName))
                {
                    // Negative indexes and matches from the install language itself are skipped.
                    // The same index in the install language must exist and be a bin this printer
                    // reports.
                    if (indexAndLang.Key >= 0 && Translations != null && indexAndLang.Value != WindowsUILanguage && Translations.TryGetValue(WindowsUILanguage, out var dict) &&
                        dict.TryGetValue(indexAndLang.Key, out var translatedBinName) && CurrentPrinterBins.Contains(translatedBinName))
                        return translatedBinName;
                }
            }

            return binName;
        }

        /// <summary>
        /// Collects every (index, language) pair whose name equals binName, ignoring case and
        /// diacritics, across all languages except the install language. A name already in the
        /// install language therefore yields no matches. The result, even an empty one, is cached,
        /// and because it does not depend on the printer it is reused for every printer.
        /// </summary>
        private List<KeyValuePair<int, string>> FindTranslationIndexes(string binName)
        {
            if (translationIndexesCache.TryGetValue(binName, out var value))
            {
                return value;
            }

            var kvps = new List<KeyValuePair<int, string>>();
            foreach (var langAndDict in Translations)
            {
                if (langAndDict.Key != WindowsUILanguage)
                {
                    foreach (var kvp in langAndDict.Value)
                    {
                        if (InsensitiveCompare(binName, kvp.Value))
                        {
                            kvps.Add(new KeyValuePair<int, string>(kvp.Key, langAndDict.Key));
                        }
                    }
                }
            }

            translationIndexesCache[binName] = kvps;
            return kvps;
        }

        private bool InsensitiveCompare(string binName, string translation)
        {
            // Two nulls count as equal and one null as unequal. Otherwise names are compared after
            // removing diacritics and lowercasing with the current culture.
            if (binName == null && translation == null) return true;
            if (binName == null) return false;
            if (translation == null) return false;
            return Utils.RemoveDiacritics(binName).ToLower() == Utils.RemoveDiacritics(translation).ToLower();
        }

        public void TranslatePrinterListSettings(IMultiPrintSettings settings, string printerName)
        {
            // Runs at most once per printer name. The name is marked done even when no company
            // entry resolves to it, so later calls skip it too.
            if (!alreadyTranslatedPrinterSettings.Contains(printerName))
            {
                if (settings is ComposedMultiPrintSettings composed)
                {
                    var company = composed.CompanyMultiPrintSettings;
                    if (company?.PrinterBinSettings != null)
                    {
                        // Entries store short printer names; each is resolved to the full
                        // installed name before being compared with printerName.
                        var setting = company.PrinterBinSettings.FirstOrDefault(x => MPSettingsUtils.GetFullPrinterName(InstalledPrinters, x.Name) == printerName);

                        if (setting != null)
                        {
                            // Must come before the TranslateBin calls so that their bin checks use
                            // this printer's reported bins.
                            CurrentPrinterName = setting.Name;
                            setting.A4Bin = TranslateBin(setting.A4Bin);
                            setting.AddressLabelBin = TranslateBin(setting.AddressLabelBin);
                            setting.EnvelopesBin = TranslateBin(setting.EnvelopesBin);
                            setting.FileCopyBin = TranslateBin(setting.FileCopyBin);
                            setting.LegalBin = TranslateBin(setting.LegalBin);
                            setting.Letterhead1Bin = TranslateBin(setting.Letterhead1Bin);
                            setting.Letterhead2Bin = TranslateBin(setting.Letterhead2Bin);
                            setting.PlainPaperBin = TranslateBin(setting.PlainPaperBin);
                        }

                        alreadyTranslatedPrinterSettings.Add(printerName);
                    }
                }
            }
        }

        public void TranslateSettings(MultiPrintSettings input)
        {
            // Each bin is translated against the printer configured beside it, so every printer
            // assignment has to come before its bin's translation.
            if (input == null) return;

            CurrentPrinterName = input.SpecialPrinterSettings.A4Printer;
            input.SpecialPrinterSettings.A4Bin = TranslateBin(input.SpecialPrinterSettings.A4Bin);

            CurrentPrinterName = input.SpecialPrinterSettings.AddressLabelPrinter;
            input.SpecialPrinterSettings.AddressLabelBin = TranslateBin(input.SpecialPrinterSettings.AddressLabelBin);

            CurrentPrinterName = input.SpecialPrinterSettings.FileCopyPrinter;
            input.SpecialPrinterSettings.FileCopyBin = TranslateBin(input.SpecialPrinterSettings.FileCopyBin);

            CurrentPrinterName = input.SpecialPrinterSettings.LegalPrinter;
            input.SpecialPrinterSettings.LegalBin = TranslateBin(input.SpecialPrinterSettings.LegalBin);

            // Both letterhead bins share one printer, so a single switch covers them.
            CurrentPrinterName = input.SpecialPrinterSettings.LetterheadPrinter;
            input.SpecialPrinterSettings.Letterhead1Bin = TranslateBin(input.SpecialPrinterSettings.Letterhead1Bin);
            input.SpecialPrinterSettings.Letterhead2Bin = TranslateBin(input.SpecialPrinterSettings.Letterhead2Bin);

            CurrentPrinterName = input.SpecialPrinterSettings.EnvelopePrinter;
            input.SpecialPrinterSettings.EnvelopeBin = TranslateBin(input.SpecialPrinterSettings.EnvelopeBin);

            CurrentPrinterName = input.SpecialPrinterSettings.PdfPrinter;
            input.SpecialPrinterSettings.PdfBin = TranslateBin(input.SpecialPrinterSettings.PdfBin);
            // Each special paper entry names its own printer, which is selected before its two
            // bins are translated.
            foreach (var specialPaperSettings in input.SpecialPaperSettingsDict)
            {
                CurrentPrinterName = specialPaperSettings.Value.Printer;
                specialPaperSettings.Value.Bin1 = TranslateBin(specialPaperSettings.Value.Bin1);
                specialPaperSettings.Value.Bin2 = TranslateBin(specialPaperSettings.Value.Bin2);
            }
        }
    }
}
