using System.Text.RegularExpressions;
using Microsoft.Office.Interop.Word;
using Newtonsoft.Json;
using SoldeTo.Common.DTOs;
using SoldeTo.DataSource;

namespace SoldeTo.Util
{
    /// <summary>
    /// The answers a template pane saved in the document (property "LX-SAVEDATA", JSON of the
    /// PaneDTO) and the values of the loaded matter.
    /// </summary>
    public static class TaskPaneUtil
    {
        private const string SAVE_DATA_PROPERTY = "LX-SAVEDATA";

        /// <summary>
        /// Whether the last LoadAnswers found saved answers.
        /// </summary>
        public static bool AnswersFound { get; private set; }

        /// <summary>
        /// The saved answers merged into paneDTO (or alone when it is null); paneDTO as given when
        /// the document has none.
        /// </summary>
        public static PaneDTO LoadAnswers(PaneDTO paneDTO = null, Document document = null, bool writeField = false)
        {
            string json = DocumentPropertyUtil.ReadLongProperty(SAVE_DATA_PROPERTY, document);
            PaneDTO saved = string.IsNullOrWhiteSpace(json) ? null : JsonConvert.DeserializeObject<PaneDTO>(json);
            AnswersFound = saved != null;
            if (saved == null)
            {
                return paneDTO;
            }
            return paneDTO == null ? saved : paneDTO.Merge(saved);
        }

        public static void SaveAnswers(PaneDTO paneDTO)
        {
            DocumentPropertyUtil.SaveLongProperty(SAVE_DATA_PROPERTY, JsonConvert.SerializeObject(paneDTO));
        }

        /// <summary>
        /// The loaded matter's values for the pane; without a matter, the pane as given.
        /// </summary>
        public static DataSourceValues GetDataSourceAnsweresDTO(PaneDTO paneDTO = null)
        {
            return DataSourceManager.GetValues(paneDTO) ?? new DataSourceValues { PaneDTO = paneDTO };
        }

        public static PaneDTO GetNewPaneDTO(DataSourceValues dataSourceValues)
        {
            return dataSourceValues?.PaneDTO ?? new PaneDTO();
        }

        /// <summary>
        /// Takes the e-mail lines (with or without the e-mail label) out of the recipient blocks,
        /// with the blank line put before them.
        /// </summary>
        public static void TrimEmails(PaneDTO paneDTO)
        {
            if (paneDTO?.Recipients == null)
            {
                return;
            }
            string label = string.IsNullOrWhiteSpace(paneDTO.RecipientBlocksEmailLabel) ? null : paneDTO.RecipientBlocksEmailLabel.Replace(' ', '\xa0');
            var email = new Regex(@"[\v\r\n]+(?:[ \xa0]*[\v\r\n]+)?" + (label == null ? "" : "(?:" + Regex.Escape(label) + "[ \xa0])?") + @"[^\s@]+@[^\s@]+(?=$|\r|\n)");
            paneDTO.Recipients = email.Replace(paneDTO.Recipients, "");
        }
    }
}
