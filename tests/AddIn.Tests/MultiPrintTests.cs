using System;
using System.Collections.Concurrent;
using System.Linq;
using Microsoft.Office.Interop.Word;
using SoldeTo;
using SoldeTo.Util;
using SoldeTo.VSTOAuthor;
using Xunit;

namespace AddIn.Tests
{
    /// <summary>
    /// Printer setup and the push of paper bin settings to the company, from behind the licence
    /// gate. Their windows are WPF, which cannot open here: the test reads the settings the
    /// commands open them on and runs what their OK runs.
    /// The test's web API keeps the settings as the firm's web API would.
    /// </summary>
    [Collection("WebApi")]
    public class MultiPrintTests : RibbonTest
    {
        private static readonly string[] Methods = { "GetCustomSetting", "UpdateCustomSetting", "GetCompanyMultiPrintSettings", "PushMultiPrintSettingsToCompany" };
        private readonly ConcurrentDictionary<string, string> stored = new ConcurrentDictionary<string, string>();

        public MultiPrintTests(WebApiServer server) : base(server)
        {
            server.Answers["GetCustomSetting"] = q => Answer(Arg(q, "customerCode") + "/" + Arg(q, "settingName"));
            server.Answers["UpdateCustomSetting"] = q => Store(Arg(q, "customerCode") + "/" + Arg(q, "settingName"), Arg(q, "value"));
            server.Answers["GetCompanyMultiPrintSettings"] = q => Answer("company/" + Arg(q, "locationId"));
            server.Answers["PushMultiPrintSettingsToCompany"] = q => Store("company/" + Arg(q, "locationId"), Arg(q, "settings"));
            CurrentAuthorSettings.current = new CurrentAuthorSettings { LocationId = 5 };
        }

        public override void Dispose()
        {
            foreach (string method in Methods) server.Answers.TryRemove(method, out _);
            CurrentAuthorSettings.current = null;
            base.Dispose();
        }

        private static string Arg(string query, string name) =>
            query.TrimStart('?').Split('&').Select(p => p.Split('=')).Where(p => p[0] == name).Select(p => Uri.UnescapeDataString(p[1].Replace('+', ' '))).FirstOrDefault();

        private (int, string) Answer(string key) =>
            stored.TryGetValue(key, out string value) ? (200, Newtonsoft.Json.JsonConvert.SerializeObject(new { StatusCode = 200, Data = value })) : (404, "{\"StatusCode\":404}");

        private (int, string) Store(string key, string value)
        {
            stored[key] = value;
            return (200, "{\"StatusCode\":200,\"Data\":true}");
        }

        /// <summary>The settings the two buttons open their windows on (the session's, read at first use).</summary>
        private static MultiPrintSettings Open() => (MultiPrintSettings)Utils.GetMultiPrintSettings();

        [Fact]
        public void Printer_setup_opens_on_this_computers_settings_over_the_company_and_its_OK_stores_them_for_the_next_time()
        {
            stored["company/5"] = "{\"SpecialPrinterSettings\":{\"EnvelopePrinter\":\"Front desk\"},\"PrinterBinSettings\":[{\"Name\":\"Floor 2\",\"PlainPaperBin\":\"Tray 1\",\"Letterhead1Bin\":\"Tray 2\"}]}";
            stored[Utils.GetProcessorId() + "/MultiPrintSettings"] = "{\"PrinterBinSettings\":[{\"Name\":\"Floor 2\",\"PlainPaperBin\":null,\"Letterhead1Bin\":\"Tray 3\"}]}";

            MultiPrintSettings settings = Open();
            Assert.Equal("Front desk", settings.SpecialPrinterSettings.EnvelopePrinter);
            Assert.Equal(new[] { "Tray 1", "Tray 3" }, settings.PrinterBinSettings.Select(p => new[] { p.PlainPaperBin, p.Letterhead1Bin }).Single());

            // As the window's OK leaves them: the letterhead's second pages from tray 4, in duplex.
            settings.PrinterBinSettings.Single().Letterhead2Bin = "Tray 4";
            settings.PrinterBinSettings.Single().Letterhead2IsDuplex = true;
            Utils.SaveMultiPrintSettings(settings);
            Assert.DoesNotContain("Front desk", stored[Utils.GetProcessorId() + "/MultiPrintSettings"]);

            PrinterGeneralSetting again = Open().PrinterBinSettings.Single();
            Assert.Equal(new object[] { "Tray 1", "Tray 3", "Tray 4", true }, new object[] { again.PlainPaperBin, again.Letterhead1Bin, again.Letterhead2Bin, again.Letterhead2IsDuplex });
        }

        [Fact]
        public void Paper_bin_settings_pushed_for_an_office_become_the_company_settings_its_users_open_on()
        {
            stored[Utils.GetProcessorId() + "/MultiPrintSettings"] = "{\"SpecialPrinterSettings\":{\"LetterheadPrinter\":\"Floor 3\",\"Letterhead1Bin\":\"Upper\"}}";
            MultiPrintSettings mine = Open();

            // As the dialog's OK does for office 5, not overwriting.
            Utils.PushMultiPrintSettingsToCompany(mine, 5, false);
            stored.TryRemove(Utils.GetProcessorId() + "/MultiPrintSettings", out _);

            var company = (ComposedMultiPrintSettings)Open();
            Assert.Equal(new[] { "Floor 3", "Upper" }, new[] { company.SpecialPrinterSettings.LetterheadPrinter, company.SpecialPrinterSettings.Letterhead1Bin });
            Assert.Equal("Upper", company.CompanyMultiPrintSettings.SpecialPrinterSettings.Letterhead1Bin);
        }
    }
}
