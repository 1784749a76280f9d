using Newtonsoft.Json;
using SoldeTo.Windows.ParagraphNumbering.Model.Enums;

namespace SoldeTo.Windows.ParagraphNumbering.Repositories
{
    /// <summary>
    /// The user's numbering settings, kept as one JSON value in the add-in's registry key.
    /// </summary>
    internal class ParagraphNumberingSettingRepository
    {
        private const string REGISTRY_VALUE_NAME = "ParagraphNumberingSettings";
        private bool restored;

        public static ParagraphNumberingSettingRepository Instance { get; } = new ParagraphNumberingSettingRepository();

        public string LastUsedParagraphNumberingSchemeName { get; set; }
        public TreeViewStartLocation TreeViewStartLocation { get; set; } = TreeViewStartLocation.FIRM;
        public bool UseActiveDocumentSchemesForStartLocation { get; set; }
        public bool DoNotApplyLevel1Style { get; set; }
        public bool ShowToolbarAfterInsert { get; set; }
        public bool RememberToolbarPosition { get; set; }
        /// <summary>An MsoCTPDockPosition; floating (4) until the toolbar is docked.</summary>
        public int LastToolbarDockPosition { get; set; } = 4;
        public bool UseLargeToolbarButtons { get; set; }

        public void Store()
        {
            RegistryManager.SaveToRegistry(REGISTRY_VALUE_NAME, JsonConvert.SerializeObject(this));
        }

        /// <summary>Reads the stored settings over the current ones; nothing stored keeps them.</summary>
        public void Restore()
        {
            restored = true;
            string json = RegistryManager.GetStringRegistryValue(REGISTRY_VALUE_NAME);
            if (!string.IsNullOrEmpty(json))
                JsonConvert.PopulateObject(json, this);
        }

        public void RestoreIfNeverRestored()
        {
            if (!restored)
                Restore();
        }
    }
}
