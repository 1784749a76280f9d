using Microsoft.Office.Interop.Word;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using SoldeTo.Windows.ParagraphNumbering.Repositories;
using SoldeTo.Windows.ParagraphNumbering.Repositories.Interfaces;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;

namespace SoldeTo.Windows.ParagraphNumbering.Util
{
    /// <summary>
    /// Holds every numbering scheme the add-in knows, in the tree the numbering window shows:
    /// Active Document, Personal (synced), Favorite, Firm and Default (built-in), each with its
    /// index by list template name.
    /// </summary>
    public partial class ParagraphNumberingSchemeManager
    {
        /// <summary>Custom setting (under the shared customer code) holding the favourite scheme names as a JSON array.</summary>
        private const string FAVORITE_LISTS_SETTING_NAME = "FavoriteLists";
        private const string FAVORITE_LISTS_CUSTOMER_CODE = "7777777777";

        public static ParagraphNumberingSchemeManager Instance { get; } = new ParagraphNumberingSchemeManager();

        private static Application app => ThisAddIn.Instance.Application;

        private readonly IParagraphNumberingSchemeRepository paragraphNumberingSchemeRepository = new ParagraphNumberingSchemeRepository();

        public ObservableCollection<ParagraphNumberingSchemeType> ParagraphNumberingSchemeTypes { get; private set; }
        public ParagraphNumberingSchemeType ActiveDocumentParagraphNumberingSchemeType { get; private set; }
        public ParagraphNumberingSchemeType SyncedParagraphNumberingSchemeType { get; private set; }
        public ParagraphNumberingSchemeType FavoritesParagraphNumberingSchemeType { get; private set; }
        public ParagraphNumberingSchemeType FirmDocumentParagraphNumberingSchemeType { get; private set; }
        public ParagraphNumberingSchemeType BuiltInParagraphNumberingSchemeType { get; private set; }

        public ObservableCollection<object> ActiveDocumentParagraphNumberingSchemes { get; private set; }
        public ObservableCollection<object> FavoritesParagraphNumberingSchemes { get; private set; }
        /// <summary>The firm tree: schemes and categories at its root.</summary>
        public ObservableCollection<object> FirmDocumentParagraphNumberingSchemes { get; private set; }
        public HashSet<ParagraphNumberingScheme> BuiltInParagraphNumberingSchemes { get; private set; } = new HashSet<ParagraphNumberingScheme>();
        public HashSet<ParagraphNumberingScheme> SyncedParagraphNumberingSchemes { get; private set; } = new HashSet<ParagraphNumberingScheme>();

        public Dictionary<string, ParagraphNumberingScheme> ListTemplateNamesToBuiltInParagraphNumberingSchemes { get; } = new Dictionary<string, ParagraphNumberingScheme>();
        public Dictionary<string, ParagraphNumberingScheme> ListTemplateNamesToFirmParagraphNumberingSchemes { get; } = new Dictionary<string, ParagraphNumberingScheme>();
        public Dictionary<string, ParagraphNumberingScheme> ListTemplateNamesToSyncedParagraphNumberingSchemes { get; } = new Dictionary<string, ParagraphNumberingScheme>();

        /// <summary>For each scheme applied in the active document, the first paragraph numbered with it.</summary>
        public Dictionary<ParagraphNumberingScheme, Paragraph> FirstParagraphsOfUsedActiveDocumentSchemes { get; private set; } = new Dictionary<ParagraphNumberingScheme, Paragraph>();

        /// <summary>Read from the custom setting when first needed.</summary>
        public List<string> FavoriteListNames { get => favoriteListNames ?? (favoriteListNames = LoadFavoriteListNames()); set => favoriteListNames = value; }
        private List<string> favoriteListNames;
        /// <summary>The firm's folder structure from the web API: {"Lists": [{Name, DisplayName, Description} or {CategoryName, Lists}]}.</summary>
        public JToken FirmListStructure { get; set; }

        private ParagraphNumberingScheme firstFirmParagraphNumberingScheme;

        private ParagraphNumberingSchemeManager()
        {
            InitDefaultParagraphNumberingSchemes();
        }

        private static List<string> LoadFavoriteListNames()
        {
            var data = AdminPanelWebApi.GetCustomSetting(FAVORITE_LISTS_CUSTOMER_CODE, FAVORITE_LISTS_SETTING_NAME)?.Data as string;
            return string.IsNullOrEmpty(data) ? new List<string>() : JsonConvert.DeserializeObject<List<string>>(data);
        }

        /// <summary>
        /// Fills the firm list from the list templates of the firm list document, the way the
        /// active document's schemes are read: each template becomes a firm scheme, read from the
        /// firm document when it is first shown (ToSync).
        /// </summary>
        public void SyncWithListTemplatesFromFirmDocument()
        {
            Document firmListDocument = ThisAddIn.FirmListDocument;
            var pnsList = new List<ParagraphNumberingScheme>();
            if (firmListDocument != null)
            {
                foreach (ListTemplate listTemplate in firmListDocument.ListTemplates)
                {
                    ListTemplateUtil.EnsureListTemplateHasName(listTemplate);
                    string name = ListTemplateUtil.GetListTemplateNameFormFirstLevel(listTemplate);
                    var scheme = ParagraphNumberingScheme.CreateNew(name: name, displayName: name);
                    scheme.BaseStyleName = ListTemplateUtil.GetBaseStyleNameFromListTemplateInDocument(listTemplate, firmListDocument);
                    scheme.RootStylePrefix = ListTemplateUtil.GetRootStyleNamePrefix(listTemplate.ListLevels[1]?.LinkedStyle);
                    scheme.StyleAliasPrefix = ListTemplateUtil.GetStyleAliasPrefix(listTemplate.ListLevels[1]?.LinkedStyle);
                    scheme.ToSync = listTemplate;
                    pnsList.Add(scheme);
                }
            }

            FirmDocumentParagraphNumberingSchemeType.ParagraphNumberingSchemesOrCategories.Clear();
            pnsList.ForEach(it => FirmDocumentParagraphNumberingSchemeType.ParagraphNumberingSchemesOrCategories.Add(it));
            pnsList.ForEach(it => it.TreeStartLocation = Model.Enums.TreeViewStartLocation.FIRM);
            FirmDocumentParagraphNumberingSchemes = new ObservableCollection<object>(pnsList);

            ListTemplateNamesToFirmParagraphNumberingSchemes.Clear();
            foreach (ParagraphNumberingScheme it in pnsList)
            {
                ThisAddIn.Instance.KnownLists.Add(it.Name);
                ListTemplateNamesToFirmParagraphNumberingSchemes[ListTemplateUtil.GetListTemplateName(it)] = it;
            }

            ApplyFirmDocumentStructure();
            RefreshFavortiesParagrapNumberingSchemes();

            if (pnsList.Count > 0)
            {
                ParagraphNumberingSchemeType schemeToRemove = ParagraphNumberingSchemeTypes.FirstOrDefault(x => x.IsDefault);
                if (schemeToRemove != null)
                    ParagraphNumberingSchemeTypes.Remove(schemeToRemove);
            }
        }
    }
}
