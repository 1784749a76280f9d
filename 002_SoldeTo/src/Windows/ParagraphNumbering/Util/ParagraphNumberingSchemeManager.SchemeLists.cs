/*
 * Keeps the manager's paragraph numbering scheme collections in step with three sources: firm
 * schemes from the repository, synced schemes, and schemes rebuilt from the list templates of the
 * active Word document. Firm schemes are then grouped into categories by a JSON list structure
 * fetched through AdminPanelWebApi. Each sync clears and refills a collection, then registers
 * names in KnownLists and in the list-template-name maps that later lookups read. Queries flatten
 * a type's root items and nested categories into one scheme list. Favorites are held as a name
 * list that is saved as JSON and then matched again against the firm collection.
 */
using SoldeTo.Windows.ParagraphNumbering.Model;
using SoldeTo.Windows.ParagraphNumbering.Model.Enums;
using SoldeTo.Windows.ParagraphNumbering.Repositories;
using SoldeTo.Windows.ParagraphNumbering.Repositories.Interfaces;
using Microsoft.Office.Interop.Word;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;

namespace SoldeTo.Windows.ParagraphNumbering.Util
{
    public partial class ParagraphNumberingSchemeManager
    {
        /// <summary>
        /// Rebuilds the firm schemes in a fixed order: refill the firm type's root collection, tag
        /// each scheme FIRM, map each by list template name, regroup with
        /// ApplyFirmDocumentStructure, then resolve favorites. The order matters because the
        /// structure step reads FirmDocumentParagraphNumberingSchemes, and the favorites refresh
        /// reads whatever that step leaves there.
        /// </summary>
        internal void SyncWithListTemplatesFromFirmJSON()
        {
            // The repository must be the concrete ParagraphNumberingSchemeRepository, because
            // RetrieveAllFirm is called on the result of an as-cast.
            List<ParagraphNumberingScheme> pnsList = (paragraphNumberingSchemeRepository as ParagraphNumberingSchemeRepository).RetrieveAllFirm();

            // Fill up the existing Firm List collection with the source host data
            FirmDocumentParagraphNumberingSchemeType.ParagraphNumberingSchemesOrCategories.Clear();
            pnsList.ForEach(it => FirmDocumentParagraphNumberingSchemeType.ParagraphNumberingSchemesOrCategories.Add(it));

            // Set all of them to Firm ParagraphNumberingTreeStartLocation
            pnsList.ForEach(it => it.TreeStartLocation = TreeViewStartLocation.FIRM);

            // This is a separate collection from the type's own one. ApplyFirmDocumentStructure
            // makes both the same instance, but only when it finds a structure.
            FirmDocumentParagraphNumberingSchemes = new ObservableCollection<object>(pnsList);

            // Cleared so the map holds only the schemes loaded now. ApplyFirmDocumentStructure
            // later adds a second key for each root scheme: its Name.
            ListTemplateNamesToFirmParagraphNumberingSchemes.Clear();

            foreach (ParagraphNumberingScheme it in pnsList)
            {
                ThisAddIn.Instance.KnownLists.Add(it.Name);

                string listTemplateName = ListTemplateUtil.GetListTemplateName(it);
                ListTemplateNamesToFirmParagraphNumberingSchemes.Add(listTemplateName, it);
            }

            //apply firm list structure, that will give us the current folder structure and by that full list
            this.ApplyFirmDocumentStructure();

            this.RefreshFavortiesParagrapNumberingSchemes();

            // When at least one firm scheme was loaded, just the first type flagged IsDefault is
            // removed from ParagraphNumberingSchemeTypes. With no firm schemes it stays.
            if (pnsList.Count > 0)
            {
                ParagraphNumberingSchemeType schemeToRemove = ParagraphNumberingSchemeTypes.FirstOrDefault(x => x.IsDefault);

                if (schemeToRemove != null)
                    ParagraphNumberingSchemeTypes.Remove(schemeToRemove);
            }
        }

        /// <summary>
        /// Same refill pattern as the firm sync, but for synced schemes: they are tagged SYNCED and
        /// get no category structure. IsReadOnlyParagraphNumberingScheme checks the HashSet built
        /// here, so every scheme loaded here counts as read-only.
        /// </summary>
        public void LoadSynchedParagraphNumberingSchemes()
        {
            // Create paragraph numbering schemes
            List<ParagraphNumberingScheme> paragraphNumberingSchemes = FetchSyncedParagraphNumberingSchemes();

            // Fill up the existing Synced List collection with the source host data
            SyncedParagraphNumberingSchemeType.ParagraphNumberingSchemesOrCategories.Clear();
            paragraphNumberingSchemes.ForEach(it => SyncedParagraphNumberingSchemeType.ParagraphNumberingSchemesOrCategories.Add(it));

            // Set all of them to Synched ParagraphNumberingTreeStartLocation
            paragraphNumberingSchemes.ForEach(it => it.TreeStartLocation = TreeViewStartLocation.SYNCED);

            SyncedParagraphNumberingSchemes = new HashSet<ParagraphNumberingScheme>(paragraphNumberingSchemes);

            ListTemplateNamesToSyncedParagraphNumberingSchemes.Clear();

            foreach (ParagraphNumberingScheme it in paragraphNumberingSchemes)
            {
                ThisAddIn.Instance.KnownLists.Add(it.Name);

                string listTemplateName = ListTemplateUtil.GetListTemplateName(it);
                ListTemplateNamesToSyncedParagraphNumberingSchemes.Add(listTemplateName, it);
            }
        }

        #region GetAllParagraphNumberingSchemes

        public List<ParagraphNumberingScheme> GetAllParagraphNumberingSchemes()
        {
            return GetAllParagraphNumberingSchemes(ParagraphNumberingSchemeTypes);
        }

        /// <summary>
        /// Flattens each type in list order. Root schemes are taken as they are, categories are
        /// expanded recursively, and any other root item is skipped. Example: a type holding scheme
        /// A and category C (scheme B, plus nested category D with scheme E) yields A, B, E.
        /// </summary>
        public List<ParagraphNumberingScheme> GetAllParagraphNumberingSchemes(IList<ParagraphNumberingSchemeType> paragraphNumberingSchemeTypes)
        {
            List<ParagraphNumberingScheme> allParagraphNumberingSchemes = new List<ParagraphNumberingScheme>();

            foreach (ParagraphNumberingSchemeType paragraphNumberingSchemeType in paragraphNumberingSchemeTypes)
                foreach (object paragraphNumberingSchemeOrCategory in paragraphNumberingSchemeType.ParagraphNumberingSchemesOrCategories)
                {
                    if (paragraphNumberingSchemeOrCategory is ParagraphNumberingScheme paragraphNumberingSchemeInRoot)
                        allParagraphNumberingSchemes.Add(paragraphNumberingSchemeInRoot);

                    else if (paragraphNumberingSchemeOrCategory is ParagraphNumberingSchemeCategory paragraphNumberingSchemeCategory)
                        allParagraphNumberingSchemes.AddRange(GetAllParagraphNumberingSchemesFromCategory(paragraphNumberingSchemeCategory));
                }

            return allParagraphNumberingSchemes;
        }

        /// <summary>
        /// Depth-first: the category's own schemes come first, then each nested category in turn. A
        /// category with s1 and s2 and a nested category holding s3 gives s1, s2, s3.
        /// </summary>
        public List<ParagraphNumberingScheme> GetAllParagraphNumberingSchemesFromCategory(ParagraphNumberingSchemeCategory category)
        {
            List<ParagraphNumberingScheme> paragraphNumberingSchemes = new List<ParagraphNumberingScheme>();

            foreach (ParagraphNumberingScheme paragraphNumberingScheme in category.ParagraphNumberingSchemes)
            {
                paragraphNumberingSchemes.Add(paragraphNumberingScheme);
            }

            foreach (ParagraphNumberingSchemeCategory paragraphNumberingSchemeCategory in category.NestedParagraphNumberingSchemeCategory)
            {
                paragraphNumberingSchemes.AddRange(GetAllParagraphNumberingSchemesFromCategory(paragraphNumberingSchemeCategory));
            }

            return paragraphNumberingSchemes;
        }

        #endregion GetAllParagraphNumberingSchemes

        public List<ParagraphNumberingScheme> GetAllParagraphNumberingSchemesInActiveDocument()
        {
            return GetAllParagraphNumberingSchemes(new List<ParagraphNumberingSchemeType>() { ActiveDocumentParagraphNumberingSchemeType });
        }

        public List<ParagraphNumberingScheme> GetAllBuiltInParagraphNumberingSchemes()
        {
            return GetAllParagraphNumberingSchemes(new List<ParagraphNumberingSchemeType>() { BuiltInParagraphNumberingSchemeType });
        }

        /// <summary>
        /// First matches on the name read from the template's first level. Only if that finds
        /// nothing and the template's Name is non-empty does it try Name. Returns null when neither
        /// matches. Each attempt flattens the active document's schemes again.
        /// </summary>
        public ParagraphNumberingScheme GetActiveDocumentParagraphNumberingScheme(ListTemplate listTemplate)
        {
            string paragraphNumberingSchemeName = ListTemplateUtil.GetListTemplateNameFormFirstLevel(listTemplate);

            ParagraphNumberingScheme paragraphNumberingSchemeInDoc = GetAllParagraphNumberingSchemesInActiveDocument().FirstOrDefault(it => it.Name == paragraphNumberingSchemeName);

            if (paragraphNumberingSchemeInDoc == null && !string.IsNullOrEmpty(listTemplate.Name))
                paragraphNumberingSchemeInDoc = GetAllParagraphNumberingSchemesInActiveDocument().FirstOrDefault(it => it.Name == listTemplate.Name);

            return paragraphNumberingSchemeInDoc;
        }

        public void RemoveActiveDocumentParagraphNumberingScheme(ParagraphNumberingScheme activeDocumentParagraphNumberingScheme)
        {
            ActiveDocumentParagraphNumberingSchemes.Remove(activeDocumentParagraphNumberingScheme);
        }

        /// <summary>
        /// Rebuilds the active document's schemes from its list templates. Each template becomes
        /// either a clone of the read-only scheme with the same Name or a new scheme named after
        /// its first level. The scheme is trimmed to the template's levels and flagged as added,
        /// applied and linked. With onlyWithLinkedStyles true, templates where no level links a
        /// style are skipped.
        /// </summary>
        public void SyncWithListTemplatesFromDocument(bool onlyWithLinkedStyles = false)
        {
            // Remove all active document paragraph numbering schemes because some might have become unused.
            RemoveActiveDocumentParagraphNumberingSchemes();

            List<ListTemplate> documentListTemplates = ThisAddIn.Instance.Application.ActiveDocument.ListTemplates.Cast<ListTemplate>().ToList();

            // With no templates the method returns after the schemes were cleared.
            // FirstParagraphsOfUsedActiveDocumentSchemes then keeps its earlier contents.
            if (documentListTemplates.Count == 0)
                return;

            // Called before any name is read, since the names below drive the lookups and the
            // dedup by name.
            this.RenameEmptyNameListTemplate(documentListTemplates);

            FirstParagraphsOfUsedActiveDocumentSchemes = new Dictionary<ParagraphNumberingScheme, Paragraph>();

            // Maps each template to its linked style names. An empty list marks a template where
            // no level links a style.
            Dictionary<ListTemplate, List<string>> listTemplatesLinkedStyles = GetListTemplatesLinkedStyles(documentListTemplates);

            // Each pair is a used template with a paragraph. Below, only the first pair for a
            // given template is read.
            List<KeyValuePair<ListTemplate, Paragraph>> usedListTemplates = GetUsedListTemplatesFromActiveDocumentLists(listTemplatesLinkedStyles);
            List<ListTemplate> usedListTemplatesOnlyListTemplate = usedListTemplates.Select(x => x.Key).ToList();
            List<ListTemplate> listTemplatesWithoutLinkedStyles = listTemplatesLinkedStyles.Where(x => x.Value.Count == 0).Select(x => x.Key).ToList();

            //double Cross checking is need in Microsoft Word Weird Action (That automatically sees and counts styles added to a List that is not actually used in document) Example:
            //First level is linked to the Body text.
            //With this we can check if actually list exists in document

            if (onlyWithLinkedStyles)
            {
                // With this we can remove lists that are in document but are not used (just exist in document).
                documentListTemplates.RemoveAll(x => listTemplatesWithoutLinkedStyles.Contains(x));
            }

            for (int i = 0; i < documentListTemplates.Count; i++)
            {
                ListTemplate listTemplate = documentListTemplates[i];

                string listTemplateName = ListTemplateUtil.GetListTemplateNameFormFirstLevel(listTemplate);

                // The lookup uses the template's Name, while a new scheme takes the first-level
                // name, so the two names can differ.
                ParagraphNumberingScheme builtInParagraphNumberingScheme = GetReadOnlyParagraphNumberingSchemeByListTemplateName(listTemplate.Name);

                ParagraphNumberingScheme paragraphNumberingScheme = builtInParagraphNumberingScheme != null ?
                    builtInParagraphNumberingScheme.Clone() : ParagraphNumberingScheme.CreateNew(name: listTemplateName, displayName: listTemplateName);

                paragraphNumberingScheme.BaseStyleName = ListTemplateUtil.GetBaseStyleNameFromListTemplateInDocument(listTemplate, ThisAddIn.Instance.Application.ActiveDocument);
                paragraphNumberingScheme.RootStylePrefix = ListTemplateUtil.GetRootStyleNamePrefix(listTemplate.ListLevels[1]?.LinkedStyle); //listTemplate.ListLevels[1] because GetRootStyleNamePrefix gets called for ParagraphNumberingLevel that is on Index 2 , 2 == 1 in C#
                paragraphNumberingScheme.StyleAliasPrefix = ListTemplateUtil.GetStyleAliasPrefix(listTemplate.ListLevels[1]?.LinkedStyle); //listTemplate.ListLevels[1] because GetRootStyleNamePrefix gets called for ParagraphNumberingLevel that is on Index 2 , 2 == 1 in C#
                paragraphNumberingScheme.IsAddedToDocument = true;
                // IsApplied is true only for templates in the used-template list. HasLinkedStyles
                // is false when none of the template's levels links a style.
                paragraphNumberingScheme.IsApplied = usedListTemplatesOnlyListTemplate.Contains(listTemplate) == true;
                paragraphNumberingScheme.HasLinkedStyles = !listTemplatesWithoutLinkedStyles.Contains(listTemplate);

                //with ToSync we save original reference of listTemplate so out check up mechanism will be reliable
                paragraphNumberingScheme.ToSync = listTemplate;

                // Word's ListLevels is one-based, while ParagraphNumberingLevels is a zero-based
                // list. This loop removes list positions 8 down to ListLevels.Count, leaving at
                // most as many scheme levels as the template has. For a 5-level template, j runs
                // 8, 7, 6, 5 and the scheme keeps positions 0 to 4. For a 9-level template the
                // loop does not run.
                for (int j = 8; j >= listTemplate.ListLevels.Count; j--)
                {
                    if (paragraphNumberingScheme.ParagraphNumberingLevels.Count > j)
                    {
                        paragraphNumberingScheme.ParagraphNumberingLevels.RemoveAt(j);
                    }
                }

                //we remove all levels that are grater then level one (because we have to keep firt level (so that first level Body texts gets binded))
                for (int j = listTemplate.ListLevels.Count; j > 1; j--)
                {
                    // Walks Word levels from the last one down to 2, removing trailing levels with
                    // no linked style. It stops at the first level that links a style or whose
                    // Index is absent, so level 1 always stays. Removing position j-1 relies on
                    // that position holding the level with Index j. Example: 9 levels with levels
                    // 4 to 9 unlinked leaves 3 scheme levels.
                    if (string.IsNullOrWhiteSpace(listTemplate.ListLevels[j].LinkedStyle)
                        && paragraphNumberingScheme.ParagraphNumberingLevels.Any(x => x.Index == j)
                        && paragraphNumberingScheme.ParagraphNumberingLevels.Count >= j)
                    {
                        paragraphNumberingScheme.ParagraphNumberingLevels.RemoveAt(j - 1);
                    }
                    else
                    {
                        break;
                    }
                }

                // Keyed by the scheme built in this pass; the value is the first paragraph
                // reported for its template.
                if (usedListTemplatesOnlyListTemplate.Contains(listTemplate))
                {
                    FirstParagraphsOfUsedActiveDocumentSchemes[paragraphNumberingScheme] = usedListTemplates.FirstOrDefault(x => x.Key == listTemplate).Value;
                }

                // Passes through the dedup-by-name rule, so a later template with the same name
                // may replace an earlier one or be dropped.
                AddCustomParagraphNumberingSchemeToActiveDocumentSchemes(paragraphNumberingScheme);
            }
        }

        /// <summary>
        /// Returns an empty map for null input. For each template, it lists the non-empty
        /// LinkedStyle of its levels in level order.
        /// </summary>
        public static Dictionary<ListTemplate, List<string>> GetListTemplatesLinkedStyles(List<ListTemplate> documentListTemplates)
        {
            Dictionary<ListTemplate, List<string>> listTemplatesLinkedStyles = new Dictionary<ListTemplate, List<string>>();

            if (documentListTemplates != null)
                foreach (ListTemplate listTemplate in documentListTemplates)
                {
                    List<string> list = new List<string>();

                    foreach (ListLevel listLevel in listTemplate.ListLevels)
                    {
                        if (!string.IsNullOrEmpty(listLevel.LinkedStyle))
                            list.Add(listLevel.LinkedStyle);
                    }

                    listTemplatesLinkedStyles[listTemplate] = list;
                }

            return listTemplatesLinkedStyles;
        }

        /// <summary>
        /// Rebuilds favorites from the firm collection in its current shape: root schemes directly,
        /// categories through GetFavoriteSchemesFromCategory. The Contains checks stop a scheme
        /// from being added twice. If FavoriteListNames is null, nothing matches and favorites stay
        /// empty.
        /// </summary>
        private void RefreshFavortiesParagrapNumberingSchemes()
        {
            FavoritesParagraphNumberingSchemes.Clear();

            foreach (object it in FirmDocumentParagraphNumberingSchemes)
            {
                if (it is ParagraphNumberingScheme)
                {
                    ParagraphNumberingScheme pns = it as ParagraphNumberingScheme;
                    if (FavoriteListNames?.Contains(pns.Name) == true && !FavoritesParagraphNumberingSchemes.Contains(pns))
                    {
                        FavoritesParagraphNumberingSchemes.Add(pns);
                    }
                }
                else if (it is ParagraphNumberingSchemeCategory)
                {
                    foreach (ParagraphNumberingScheme pns in GetFavoriteSchemesFromCategory(it as ParagraphNumberingSchemeCategory))
                    {
                        if (!FavoritesParagraphNumberingSchemes.Contains(pns))
                        {
                            FavoritesParagraphNumberingSchemes.Add(pns);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Same depth-first walk as GetAllParagraphNumberingSchemesFromCategory, but keeps only
        /// schemes whose Name is in FavoriteListNames. A null name list yields an empty result.
        /// </summary>
        public List<ParagraphNumberingScheme> GetFavoriteSchemesFromCategory(ParagraphNumberingSchemeCategory category)
        {
            List<ParagraphNumberingScheme> paragraphNumberingSchemes = new List<ParagraphNumberingScheme>();

            foreach (ParagraphNumberingScheme paragraphNumberingScheme in category.ParagraphNumberingSchemes)
            {
                if (FavoriteListNames?.Contains(paragraphNumberingScheme.Name) == true)
                    paragraphNumberingSchemes.Add(paragraphNumberingScheme);
            }

            foreach (ParagraphNumberingSchemeCategory paragraphNumberingSchemeCategory in category.NestedParagraphNumberingSchemeCategory)
            {
                paragraphNumberingSchemes.AddRange(GetFavoriteSchemesFromCategory(paragraphNumberingSchemeCategory));
            }

            return paragraphNumberingSchemes;
        }

        #region Folder Structure

        /// <summary>
        /// Regroups the flat firm schemes by the JSON list structure. Schemes named in "Lists" are
        /// placed in token order, recursing into category tokens. Each is removed from the name
        /// lookup once placed, so a scheme appears once and a repeated name is dropped. Unnamed
        /// leftovers are appended at the root. Example:
        /// {"Lists":[{"Name":"A"},{"CategoryName":"C","Lists":[{"Name":"B"}]}]} with schemes A, B,
        /// D gives A, then category C holding B, then D.
        /// </summary>
        private void ApplyFirmDocumentStructure()
        {

            // Fetched on every call and not stored in FirmListStructure, which
            // GetParagraphNumberingFromFirmListStructure caches separately.
            JToken structure = AdminPanelWebApi.GetFirmListStructure();

            Dictionary<string, ParagraphNumberingScheme> firmDocumentParagraphNumberingSchemes = new Dictionary<string, ParagraphNumberingScheme>();

            // Only root schemes are indexed. When a Name repeats, the later scheme wins.
            foreach (object item in FirmDocumentParagraphNumberingSchemes)
            {
                if (item is ParagraphNumberingScheme)
                {
                    firmDocumentParagraphNumberingSchemes[(item as ParagraphNumberingScheme).Name] = (item as ParagraphNumberingScheme);
                    ListTemplateNamesToFirmParagraphNumberingSchemes[(item as ParagraphNumberingScheme).Name] = (item as ParagraphNumberingScheme);
                }
            }

            ObservableCollection<object> listsWithCategories = new ObservableCollection<object>();

            // With no structure, or no "Lists" array in it, nothing is replaced and the flat
            // collection stays as it was.
            if (structure != null)
            {
                if ((structure["Lists"] as JArray) is JArray listsJson)
                {
                    foreach (JToken token in listsJson)
                    {
                        // A token that has both Name and CategoryName is processed twice: as a
                        // scheme and as a category.
                        if (token["Name"] != null)
                        {
                            //Scheme
                            ExtractFirmListScheme(firmDocumentParagraphNumberingSchemes, listsWithCategories, token);
                        }
                        if (token["CategoryName"] != null)
                        {
                            //Category
                            ExtractFirmListCategory(firmDocumentParagraphNumberingSchemes, listsWithCategories, token);
                        }
                    }

                    // By this point only schemes the structure never named remain in the lookup.
                    foreach (string paragraphNumberingSchemeName in firmDocumentParagraphNumberingSchemes.Keys)
                    {
                        listsWithCategories.Add(firmDocumentParagraphNumberingSchemes[paragraphNumberingSchemeName]);
                    }

                    //now we finally have all of them
                    FirmDocumentParagraphNumberingSchemes = listsWithCategories;
                    // From here the firm type's collection and
                    // FirmDocumentParagraphNumberingSchemes are the same instance.
                    FirmDocumentParagraphNumberingSchemeType.ParagraphNumberingSchemesOrCategories = FirmDocumentParagraphNumberingSchemes;

                }
            }
        }

        /// <summary>
        /// A category token without a "Lists" array adds nothing. One with an array adds a
        /// category, even if the array is empty. Children are built recursively into one ordered
        /// list. That list is split into schemes and subcategories for the constructor, while Items
        /// keeps the mixed order.
        /// </summary>
        private static void ExtractFirmListCategory(Dictionary<string, ParagraphNumberingScheme> initial, ObservableCollection<object> categories, JToken token)
        {
            string categoryName = token["CategoryName"].ToString();
            if ((token["Lists"] as JArray) is JArray listsJson)
            {
                ObservableCollection<object> listsWithCategories = new ObservableCollection<object>();
                foreach (JToken nestedToken in listsJson)
                {
                    if (nestedToken["Name"] != null)
                    {
                        ExtractFirmListScheme(initial, listsWithCategories, nestedToken);
                    }
                    if (nestedToken["CategoryName"] != null)
                    {
                        ExtractFirmListCategory(initial, listsWithCategories, nestedToken);
                    }
                }

                ObservableCollection<ParagraphNumberingScheme> schemes = new ObservableCollection<ParagraphNumberingScheme>(listsWithCategories.Where(x => x is ParagraphNumberingScheme).Cast<ParagraphNumberingScheme>());
                ObservableCollection<ParagraphNumberingSchemeCategory> categories1 = new ObservableCollection<ParagraphNumberingSchemeCategory>(listsWithCategories.Where(x => x is ParagraphNumberingSchemeCategory).Cast<ParagraphNumberingSchemeCategory>());

                ParagraphNumberingSchemeCategory realCategory = new ParagraphNumberingSchemeCategory(categoryName, schemes, categories1);
                realCategory.Items = listsWithCategories;

                categories.Add(realCategory);
            }
        }

        /// <summary>
        /// A name missing from the lookup is ignored, whether it was never there or was already
        /// placed. A found scheme takes DisplayName and Description from the token when present, is
        /// appended to the target collection and leaves the lookup.
        /// </summary>
        private static void ExtractFirmListScheme(Dictionary<string, ParagraphNumberingScheme> initial, ObservableCollection<object> categories, JToken token)
        {
            ParagraphNumberingScheme scheme = null;

            if (initial.TryGetValue(token["Name"].ToString(), out scheme))
            {

                if (token["DisplayName"] != null)
                {
                    scheme.DisplayName = token["DisplayName"].ToString();
                }

                if (token["Description"] != null)
                {
                    scheme.Description = token["Description"].ToString();
                }

                categories.Add(scheme);

                initial.Remove(scheme.Name);
            }
        }

        #endregion

        #region ActiveDocumentParagraphNumberingScheme

        /// <summary>
        /// Dedups by Name against the root items of the active document type; categories are not
        /// searched. An existing scheme with the same name is replaced unless the new one's
        /// HasLinkedStyles is false. In that case the new scheme is dropped and the existing one
        /// stays. Example: two templates named X, the first linked and the second not, leave the
        /// first in place.
        /// </summary>
        public void AddCustomParagraphNumberingSchemeToActiveDocumentSchemes(ParagraphNumberingScheme paragraphNumberingScheme)
        {
            ParagraphNumberingScheme removeParagraphNumberingScheme = null;

            foreach (object it in ActiveDocumentParagraphNumberingSchemeType.ParagraphNumberingSchemesOrCategories)
            {
                if (it is ParagraphNumberingScheme pnsInTypes && pnsInTypes.Name == paragraphNumberingScheme.Name)
                {
                    removeParagraphNumberingScheme = pnsInTypes;
                    break;
                }
            }

            bool shouldAdd = true;
            if (removeParagraphNumberingScheme != null)
            {
                if(paragraphNumberingScheme.HasLinkedStyles != false)
                {
                    ActiveDocumentParagraphNumberingSchemeType.ParagraphNumberingSchemesOrCategories.Remove(removeParagraphNumberingScheme);
                } 
                else
                {
                    shouldAdd = false;
                }
            }
                
            if (shouldAdd)
            {
                ActiveDocumentParagraphNumberingSchemeType.ParagraphNumberingSchemesOrCategories.Add(paragraphNumberingScheme);
                // Takes the display name from the firm structure first, falling back to
                // GetCustomParagraphNumberingSchemeDisplayName.
                paragraphNumberingScheme.DisplayName = GetParagraphNumberingFromFirmListStructure(paragraphNumberingScheme.Name) ?? GetCustomParagraphNumberingSchemeDisplayName(paragraphNumberingScheme);
            }
        }

        /// <summary>
        /// Searches the cached structure depth-first in token order. It returns the DisplayName of
        /// the first token whose Name equals name and that has a DisplayName. A match without a
        /// DisplayName lets the search go on. Returns null if nothing matches.
        /// </summary>
        public string GetParagraphNumberingFromFirmListStructure(string name)
        {
            // Lazy cache: fetched once, but if the fetch returns null the next call tries again.
            if(FirmListStructure == null)
            {
                FirmListStructure = AdminPanelWebApi.GetFirmListStructure();
            }

            if (FirmListStructure != null)
            {
                if ((FirmListStructure["Lists"] as JArray) is JArray listsJson)
                {
                    foreach (JToken token in listsJson)
                    {
                        if (token["Name"] != null)
                        {
                            //Scheme
                            string schemeName = GetParagraphNumberingFromFirmListStructureScheme(name, token);

                            if (schemeName != null)
                            {
                                return schemeName;
                            }
                        }
                        if (token["CategoryName"] != null)
                        {
                            //Category
                            string categoryName = GetParagraphNumberingFromFirmListStructureCategory(name, token);

                            if (categoryName != null)
                            {
                                return categoryName;
                            }
                        }
                    }
                }
            }

            return null;
        }

        /// <summary>
        /// The caller must ensure the token has a Name. Returns its DisplayName on an exact,
        /// case-sensitive match, otherwise null.
        /// </summary>
        public string GetParagraphNumberingFromFirmListStructureScheme(string name, JToken token)
        {
            if (name == token["Name"].ToString() && token["DisplayName"] != null)
            {
                return token["DisplayName"].ToString();
            }

            return null;
        }

        /// <summary>
        /// Runs the same search as the root loop, one category deeper per recursion. A category
        /// without a "Lists" array yields null.
        /// </summary>
        public string GetParagraphNumberingFromFirmListStructureCategory(string name, JToken token)
        {
            string categoryName = token["CategoryName"].ToString();
            if ((token["Lists"] as JArray) is JArray listsJson)
            {
                foreach (JToken nestedToken in listsJson)
                {
                    if (nestedToken["Name"] != null)
                    {
                        //Scheme
                        string schemeName = GetParagraphNumberingFromFirmListStructureScheme(name, nestedToken);

                        if (schemeName != null)
                        {
                            return schemeName;
                        }
                    }
                    if (nestedToken["CategoryName"] != null)
                    {
                        //Category
                        string categoryName1 = GetParagraphNumberingFromFirmListStructureCategory(name, nestedToken);

                        if (categoryName1 != null)
                        {
                            return categoryName1;
                        }
                    }
                }
            }

            return null;
        }

        #endregion

        #region FirmDocumentParagraphNumberingScheme

        /// <summary>
        /// Replaces the root scheme with the same Name, or adds it; either way the scheme ends up
        /// last in the collection. Categories are not searched.
        /// FirmDocumentParagraphNumberingSchemes sees the change only once
        /// ApplyFirmDocumentStructure has made both collections the same instance.
        /// </summary>
        public void AddCustomParagraphNumberingSchemeToFirmDocumentSchemes(ParagraphNumberingScheme paragraphNumberingScheme)
        {
            ParagraphNumberingScheme removeParagraphNumberingScheme = null;

            foreach (object it in FirmDocumentParagraphNumberingSchemeType.ParagraphNumberingSchemesOrCategories)
            {
                if (it is ParagraphNumberingScheme pnsInTypes && pnsInTypes.Name == paragraphNumberingScheme.Name)
                {
                    removeParagraphNumberingScheme = pnsInTypes;
                    break;
                }
            }

            if (removeParagraphNumberingScheme != null)
                FirmDocumentParagraphNumberingSchemeType.ParagraphNumberingSchemesOrCategories.Remove(removeParagraphNumberingScheme);

            FirmDocumentParagraphNumberingSchemeType.ParagraphNumberingSchemesOrCategories.Add(paragraphNumberingScheme);

        }
        #endregion

        /// <summary>
        /// True when the scheme is in the built-in collection or in the synced set filled by
        /// LoadSynchedParagraphNumberingSchemes.
        /// </summary>
        public bool IsReadOnlyParagraphNumberingScheme(ParagraphNumberingScheme paragraphNumberingScheme)
        {
            return BuiltInParagraphNumberingSchemes.Contains(paragraphNumberingScheme) || SyncedParagraphNumberingSchemes.Contains(paragraphNumberingScheme);
        }

        /// <summary>
        /// Linear search over the flattened active document schemes. Returns the first exact,
        /// case-sensitive name match, or null.
        /// </summary>
        public ParagraphNumberingScheme GetActiveDocumentParagraphNumberingSchemeByName(string activeDocumentParagraphNumberingSchemeName)
        {
            foreach (ParagraphNumberingScheme paragraphNumberingScheme in GetAllParagraphNumberingSchemesInActiveDocument())
            {
                if (paragraphNumberingScheme.Name == activeDocumentParagraphNumberingSchemeName)
                {
                    return paragraphNumberingScheme;
                }
            }

            return null;
        }

        /// <summary>
        /// Same first-match search, over the built-in schemes.
        /// </summary>
        public ParagraphNumberingScheme GetBuiltInParagraphNumberingSchemeByName(string builtInParagraphNumberingSchemeName)
        {
            foreach (ParagraphNumberingScheme paragraphNumberingScheme in BuiltInParagraphNumberingSchemes)
            {
                if (paragraphNumberingScheme.Name == builtInParagraphNumberingSchemeName)
                {
                    return paragraphNumberingScheme;
                }
            }

            return null;
        }

        /// <summary>
        /// Adds the name only once, but saves the whole list even if it was already there. Then it
        /// rebuilds the favorites and sets the flag on the scheme it was given.
        /// </summary>
        public void SetFavoriteParagraphNumberingScheme(ParagraphNumberingScheme selectedParagraphNumberingScheme)
        {
            if (FavoriteListNames == null)
            {
                FavoriteListNames = new List<string>();
            }

            if (!FavoriteListNames.Contains(selectedParagraphNumberingScheme.Name))
            {
                FavoriteListNames.Add(selectedParagraphNumberingScheme.Name);
            }
            SaveFavoriteListsNames();

            RefreshFavortiesParagrapNumberingSchemes();

            selectedParagraphNumberingScheme.IsSchemeFavorite = true;
        }

        /// <summary>
        /// Mirror of SetFavoriteParagraphNumberingScheme: removes the name if present, saves the
        /// list, rebuilds favorites and clears the flag.
        /// </summary>
        public void RemoveFavoriteParagraphNumberingScheme(ParagraphNumberingScheme selectedParagraphNumberingScheme)
        {
            if (FavoriteListNames == null)
            {
                FavoriteListNames = new List<string>();
            }

            if (FavoriteListNames.Contains(selectedParagraphNumberingScheme.Name))
            {
                FavoriteListNames.Remove(selectedParagraphNumberingScheme.Name);
            }
            SaveFavoriteListsNames();

            RefreshFavortiesParagrapNumberingSchemes();

            selectedParagraphNumberingScheme.IsSchemeFavorite = false;
        }

        /// <summary>
        /// Serializes the whole name list as a JSON array such as ["A","B"] and stores it as one
        /// custom setting under FAVORITE_LISTS_SETTING_NAME.
        /// </summary>
        private void SaveFavoriteListsNames()
        {
            string favListsSettingValue = JsonConvert.SerializeObject(FavoriteListNames);
            AdminPanelWebApi.UpdateCustomSetting("7777777777", FAVORITE_LISTS_SETTING_NAME, favListsSettingValue);
        }

        #region LastUsedParagraphNumberingScheme

        /// <summary>
        /// For the stored last-used name, a personal scheme wins over a firm one. A personal hit
        /// comes with a null category list. If neither search finds the name, the pair is null,
        /// null.
        /// </summary>
        public KeyValuePair<List<ParagraphNumberingSchemeCategory>, ParagraphNumberingScheme> GetLastUsedParagraphNumberingScheme()
        {
            string lastUsedParagraphNumberingSchemeName = ParagraphNumberingSettingRepository.Instance.LastUsedParagraphNumberingSchemeName;

            ParagraphNumberingScheme paragraphNumberingScheme = GetPersonalScheme(lastUsedParagraphNumberingSchemeName);
            if (paragraphNumberingScheme != null)
            {
                return new KeyValuePair<List<ParagraphNumberingSchemeCategory>, ParagraphNumberingScheme>(null, paragraphNumberingScheme);
            }

            return GetFirmScheme(lastUsedParagraphNumberingSchemeName);
        }

        #endregion LastUsedParagraphNumberingScheme

        #region GetScheme

        /// <summary>
        /// Searches the firm collection in order: root schemes by Name, categories through
        /// GetFirmSchemeFromCategory, and the first hit wins. A root hit has a null category list,
        /// while a category hit carries the list GetFirmSchemeFromCategory reports. No hit gives
        /// null, null.
        /// </summary>
        public KeyValuePair<List<ParagraphNumberingSchemeCategory>, ParagraphNumberingScheme> GetFirmScheme(string schemeName)
        {
            foreach (object it in FirmDocumentParagraphNumberingSchemes)
            {
                if (it is ParagraphNumberingScheme)
                {
                    ParagraphNumberingScheme paragraphNumberingScheme = (it as ParagraphNumberingScheme);

                    if (paragraphNumberingScheme.Name == schemeName)
                    {
                        return new KeyValuePair<List<ParagraphNumberingSchemeCategory>, ParagraphNumberingScheme>(null, paragraphNumberingScheme);
                    }
                }

                if (it is ParagraphNumberingSchemeCategory)
                {
                    ParagraphNumberingSchemeCategory category = (it as ParagraphNumberingSchemeCategory);
                    var paragraphNumberingScheme = GetFirmSchemeFromCategory(category, schemeName);

                    if (paragraphNumberingScheme != null)
                    {
                        return new KeyValuePair<List<ParagraphNumberingSchemeCategory>, ParagraphNumberingScheme>(paragraphNumberingScheme.Value.Key, paragraphNumberingScheme.Value.Value);
                    }
                }
            }

            return new KeyValuePair<List<ParagraphNumberingSchemeCategory>, ParagraphNumberingScheme>(null, null);
        }

        #endregion GetScheme
    }
}
