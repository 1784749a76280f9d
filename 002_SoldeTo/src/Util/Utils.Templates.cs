using Microsoft.Office.Interop.Word;
using SoldeTo.Common;
using SoldeTo.Common.Models;
using SoldeTo.VSTOAuthor;
using SoldeTo.Windows;
using System.IO;
using System.Linq;

namespace SoldeTo.Util
{
    public static partial class Utils
    {
        /// <summary>
        /// The server template of the type for the current author's company, language and office:
        /// the only one there is, or the one the user picks from several; null when there is none
        /// or the user cancels.
        /// </summary>
        public static TemplateListModel PresentTemplateToChooseFrom(TemplateType templateType)
        {
            var settings = CurrentAuthorSettings.Current;
            var templates = AdminPanelWebApi.GetTemplateList(templateType, settings?.CompanyId, settings?.LanguageId, settings?.LocationId);
            if (templates == null || templates.Count == 0)
                return null;
            if (templates.Count == 1)
                return templates[0];
            return ChooseTemplate(templateType, templates);
        }

        // The chooser window has its own method, so that a host that cannot load the windows
        // (WPF) still gets the single template above.
        private static TemplateListModel ChooseTemplate(TemplateType templateType, System.Collections.Generic.List<TemplateListModel> templates)
        {
            var templateChooser = new TemplateChooser(templateType);
            templateChooser.PopulateTemplates(templates);
            templateChooser.ShowDialog();
            return templateChooser.ResultOk ? templates.FirstOrDefault(x => x.Id == templateChooser.ResultId) : null;
        }

        /// <summary>
        /// Downloads the template: its file is kept under the temp folder (TemplatePath, for
        /// attaching), and a new document holding its content is opened and made active.
        /// </summary>
        public static TemplateDownloadModel DownloadAndGetTemplate(TemplateListModel template, bool forceNew, bool insertCompanySetSignature, int? currentOpenedTabIndex, bool hideLoadingOverride)
        {
            string xml = AdminPanelWebApi.GetTemplateAsXml(template.Id);
            if (xml == null)
                return null;

            string folder = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
            Directory.CreateDirectory(folder);
            string templatePath = Path.Combine(folder, template.Id + ".dotx");
            File.WriteAllBytes(templatePath, AdminPanelWebApi.GetTemplate(template.Id) ?? new byte[0]);

            Document document = Globals.ThisAddIn.Application.Documents.Add();
            document.Content.InsertXML(xml);
            return new TemplateDownloadModel { Document = document, TemplatePath = templatePath };
        }

        /// <summary>Gives each header and footer of the target section the content of the source section's.</summary>
        public static void CopyHeadersAndFooters(Section source, Section target)
        {
            foreach (WdHeaderFooterIndex index in new[] { WdHeaderFooterIndex.wdHeaderFooterPrimary, WdHeaderFooterIndex.wdHeaderFooterFirstPage, WdHeaderFooterIndex.wdHeaderFooterEvenPages })
            {
                target.Headers[index].Range.FormattedText = source.Headers[index].Range.FormattedText;
                target.Footers[index].Range.FormattedText = source.Footers[index].Range.FormattedText;
            }
        }
    }
}
