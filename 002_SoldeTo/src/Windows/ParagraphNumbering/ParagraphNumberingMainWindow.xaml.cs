/*
 * Provides a WPF window for browsing paragraph numbering schemes in a tree, previewing and editing
 * their levels, and turning a chosen scheme into a Word list template with linked paragraph styles
 * in the active document. The constructor reads settings and has ParagraphNumberingSchemeManager
 * load and sync schemes inside StaticCustomUndoRecord and DocumentUndoTransaction scopes. The
 * Loaded handler then picks the starting tree item and matches the scheme to the list under the
 * caret. Every selection goes through SetSelectedParagraphNumberingScheme, which clones read-only
 * schemes, fills the level preview and sets the flags the XAML binds to. Add, update and replace
 * handlers build Word objects through CreateOrUpdateListTemplate, UpdateListTemplate and
 * UpdateListTemplateParagraphStyles. Closing the window closes and deletes the firm list document
 * file, detaches the level handlers and saves the unknown-lists flag.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Documents;
using System.Windows.Media;
using System.Windows.Controls.Primitives;
using SoldeTo.Common;
using Microsoft.Office.Interop.Word;
using System.ComponentModel;
using System.Runtime.CompilerServices;
using Newtonsoft.Json;
using System.IO;
using Microsoft.Office.Core;
using Application = Microsoft.Office.Interop.Word.Application;
using Style = Microsoft.Office.Interop.Word.Style;
using Paragraph = System.Windows.Documents.Paragraph;
using CheckBox = System.Windows.Controls.CheckBox;
using SoldeTo.Util;
using Utils = SoldeTo.Util.Utils;
using SoldeTo.Windows.ParagraphNumbering.Util;
using SoldeTo.Windows.ParagraphNumbering.Interfaces;
using SoldeTo.Windows.ParagraphNumbering.Model;
using SoldeTo.Windows.ParagraphNumbering.UserControls;
using SoldeTo.Windows.ParagraphNumbering.Repositories;
using SoldeTo.Common.Language;
using SoldeTo.Windows.ParagraphNumbering.Model.Enums;

namespace SoldeTo.Windows.ParagraphNumbering
{
    /// <summary>
    /// Interaction logic for ParagraphNumberingMainWindow.xaml
    /// </summary>
    public partial class ParagraphNumberingMainWindow : VelvirenWindow, INotifyPropertyChanged, MainAdvancedOptionsInterface
    {
        /// <summary>
        /// Serves as two names: the registry value read in the constructor and written on close,
        /// and the property name raised by the UnknownListsHidden setter. It matches the property's
        /// own name, so XAML bindings on UnknownListsHidden still refresh.
        /// </summary>
        public const string UNKNOWN_LISTS_HIDDEN = "UnknownListsHidden";
        /// <summary>
        /// Captured once in the constructor. CreateOrUpdateListTemplate, CreateParagraphStyle and
        /// CreateContinuationParagraphStyle add list templates and styles to nativeDocument, the
        /// document that was active when the window opened, and not to whatever document is active
        /// later.
        /// </summary>
        private readonly Application app;
        private readonly Document nativeDocument;
        /// <summary>
        /// When true, OnWindowLoaded hides this window, opens the advanced options dialog for the
        /// scheme used in the selection, and then closes the window without showing the tree.
        /// </summary>
        private readonly bool skipToAdvancedOptionsWindow;
        /// <summary>
        /// When true, add-and-apply only creates or updates the list template and its styles. It
        /// inserts no paragraph, applies no style to the selection and skips
        /// AddNewLinePrefixIfNecessary.
        /// </summary>
        private readonly bool doNotApplyToCurrentParagraph;
        private ParagraphNumberingScheme selectedParagraphNumberingScheme;

        private bool usesFirmJSON;
        /// <summary>
        /// Set in OnWindowLoaded to true when the expand behavior is EXPAND_ALL. While true,
        /// SelectScheme, FindTreeViewChild and SelectFistItemOfCategory set IsExpanded on every
        /// category on the path to the scheme they select.
        /// </summary>
        bool expandDefault = false;
        private ParagraphNumberingAdvancedOptions openedAdvancedOptionsDialog;
        /// <summary>
        /// Read once in the constructor from the "ExpandCollapseTree" setting of the "Numbering"
        /// section, with 0 as the default, and cast to the enum. ExpandCollapseAll and
        /// OnWindowLoaded use it to decide how tree nodes start.
        /// </summary>
        private readonly NumberingExpandBehavior expandBehavior;
        /// <summary>
        /// Zero-based index of the highlighted paragraph in the level preview flow document. It is
        /// passed back into PopulateParagraphNumberingLevels on every rebuild, so the highlight
        /// survives a redraw.
        /// </summary>
        private int selectedParagraphIndex;
        /// <summary>
        /// True when the level combo box selects an index at or past the scheme's level count,
        /// which includes the trailing "All" item. It switches which field the
        /// SelectedParagraphNumberingLevelInterface getter returns.
        /// </summary>
        private bool allLevelsSelected;
        /// <summary>
        /// Holds the ParagraphNumberingAllLevels wrapper built in
        /// OnCbParagraphNumberingLevelsSelectionChanged. It is exposed only while allLevelsSelected
        /// is true.
        /// </summary>
        private IMultilevelOptionsSource selectedParagraphNumberingLevelInterface;
        private ParagraphNumberingLevel selectedParagraphNumberingLevel;
        private bool unknownListsHidden;
        private bool isSelectedParagraphNumberingSchemeReadOnly;
        private bool isActiveDocumentSchemeSelected;
        private bool isSelectedNumberingSchemeUsedInSelection;
        private bool isListTemplateUsedInDocumentSelection;
        /// <summary>
        /// Records whether the numbering toolbar window was showing when this window loaded and hid
        /// it. OnClosed uses it to bring the toolbar back.
        /// </summary>
        private bool wasParagraphNumberingToolbarManagerVisible { get; set; }

        /// <summary>
        /// Static, so it is shared by every instance of the window. The constructor replaces it
        /// with a fresh list of the manager's scheme types before calling ExpandCollapseAll, which
        /// walks this list.
        /// </summary>
        public static List<IExpandable> Expandables
        {
            get;
            set;
        } = new List<IExpandable>();
        /// <summary>
        /// Static flag that ExpandCollapseAll sets to its argument. In COLLAPSE_ALL mode it sets it
        /// back to false whenever it expands items.
        /// </summary>
        public static bool ExpandGeneral
        {
            get;
            set;
        } = true;
        
        /// <summary>
        /// The setter has no equality check, so every assignment raises PropertyChanged, including
        /// the null set by ClearParagraphNumberingSchemeSelection. This may hold a clone instead of
        /// the tree's object when the scheme is read-only.
        /// </summary>
        public ParagraphNumberingScheme SelectedParagraphNumberingScheme
        {
            get => selectedParagraphNumberingScheme;
            set
            {
                selectedParagraphNumberingScheme = value;
                OnPropertyChanged();
            }
        }

        /// <summary>
        /// The getter returns the all-levels wrapper only while allLevelsSelected is true, and
        /// otherwise the single selected level. Setting this property does not change the flag, so
        /// callers must set allLevelsSelected before assigning, as the combo box handler does.
        /// </summary>
        public IMultilevelOptionsSource SelectedParagraphNumberingLevelInterface
        {
            get => allLevelsSelected ? selectedParagraphNumberingLevelInterface : selectedParagraphNumberingLevel;
            set 
            { 
                selectedParagraphNumberingLevelInterface = value;
                OnPropertyChanged();
            }
        }

        /// <summary>
        /// Also raises change notification for SelectedParagraphNumberingLevelInterface. That
        /// property's getter returns this field whenever allLevelsSelected is false, so its
        /// bindings must refresh too.
        /// </summary>
        public ParagraphNumberingLevel SelectedParagraphNumberingLevel
        {
            get => selectedParagraphNumberingLevel;
            set 
            { 
                selectedParagraphNumberingLevel = value;
                OnPropertyChanged();
                OnPropertyChanged(nameof(SelectedParagraphNumberingLevelInterface));
            }
        }

        /// <summary>
        /// Raises change notification under the constant UNKNOWN_LISTS_HIDDEN, which equals this
        /// property's name. ToogleUnknown_Click flips the value, and the window's Closed handler
        /// writes it to the registry.
        /// </summary>
        public bool UnknownListsHidden
        {
            get => unknownListsHidden;
            set
            {
                unknownListsHidden = value;
                OnPropertyChanged(UNKNOWN_LISTS_HIDDEN);
            }
        }

        /// <summary>
        /// Set by SetSelectedParagraphNumberingScheme from the manager. While true, the selected
        /// scheme is a clone, and adding it first copies it into the active document schemes.
        /// </summary>
        public bool IsSelectedParagraphNumberingSchemeReadOnly 
        {
            get => isSelectedParagraphNumberingSchemeReadOnly;
            set
            {
                isSelectedParagraphNumberingSchemeReadOnly = value;
                OnPropertyChanged();
            }
        }

        /// <summary>
        /// True when the chosen scheme is contained in the manager's active document scheme
        /// collection. Together with IsSelectedNumberingSchemeUsedInSelection, it decides whether
        /// selecting a scheme jumps to the caret paragraph's level.
        /// </summary>
        public bool IsActiveDocumentSchemeSelected
        {
            get => isActiveDocumentSchemeSelected;
            set
            {
                isActiveDocumentSchemeSelected = value;
                OnPropertyChanged();
            }
        }

        /// <summary>
        /// True only when the list template under the selection has the same name as the selected
        /// scheme's template and that scheme is not read-only.
        /// </summary>
        public bool IsSelectedNumberingSchemeUsedInSelection
        {
            get => isSelectedNumberingSchemeUsedInSelection; 
            set 
            { 
                isSelectedNumberingSchemeUsedInSelection = value;
                OnPropertyChanged();
            }
        }

        /// <summary>
        /// Set when the window loads and again after an active document scheme is deleted, from
        /// ListTemplateUtil.IsListTemplateUsedInSelection.
        /// </summary>
        public bool IsListTemplateUsedInDocumentSelection
        {
            get => isListTemplateUsedInDocumentSelection;
            set
            {
                isListTemplateUsedInDocumentSelection = value;
                OnPropertyChanged();
            }
        }

        /// <summary>
        /// Static pass-through to the manager singleton, so XAML bindings and this class reach the
        /// same instance.
        /// </summary>
        public static ParagraphNumberingSchemeManager ParagraphNumberingSchemeManager => ParagraphNumberingSchemeManager.Instance;

        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// The order matters. InitializeComponent creates the controls that
        /// PopulateCbParagraphNumberingLevels fills, settings and the registry flag are read before
        /// InitUi, and DataContext is assigned last, so the first binding pass already sees the
        /// loaded schemes.
        /// </summary>
        public ParagraphNumberingMainWindow(bool skipToAdvancedOptionsWindow = false, bool doNotApply = false)
        {
            InitializeComponent();
            // Runs before any scheme work, so a caret sitting inside hidden text is moved out of
            // it first.
            UnHideRange();
            expandBehavior = (NumberingExpandBehavior)SettingsManager.GetSettingAsInt("ExpandCollapseTree", "Numbering", 0);


            PopulateCbParagraphNumberingLevels();

            Loaded += OnWindowLoaded;
            Closed += ParagraphNumberingMainWindow_Closed;

            // Replaces the static list instead of appending to it, so scheme types gathered by an
            // earlier window instance are not expanded or collapsed again.
            Expandables = new List<IExpandable>();
            Expandables.AddRange(ParagraphNumberingSchemeManager.ParagraphNumberingSchemeTypes);

            // Tracing the call with value and reset both true: each type gets
            // SetGeneralIsExpanded(true) and IsExpanded false. In COLLAPSE_ALL mode each type is
            // then set back to IsExpanded true, and ExpandGeneral ends false.
            ExpandCollapseAll(true, true);

            // A "SchemeSource" setting of 0 selects the firm JSON source. The default of 1, or any
            // other value, makes InitUi sync from the firm document instead.
            usesFirmJSON = SettingsManager.GetSettingAsInt("SchemeSource", "Numbering", 1) == 0;

            // Empties the shared style cache so style data from an earlier window is read again
            // for this document.
            ParagraphNumberingLevelBaseStyleCombined.CachedStyles.Clear();


            // A missing or unparsable registry value leaves UnknownListsHidden at its default of
            // false.
            if(bool.TryParse(RegistryManager.GetStringRegistryValue(UNKNOWN_LISTS_HIDDEN), out bool hidden))
            {
                UnknownListsHidden = hidden; 
            }

            this.doNotApplyToCurrentParagraph = doNotApply;

            app = Globals.ThisAddIn.Application;
            nativeDocument = app.ActiveDocument;

            // Loads the settings that SetStartingLocation, OnWindowLoaded and
            // AddAndApplyParagraphNumberingScheme read later.
            ParagraphNumberingSettingRepository.Instance.Restore();

            //hack to leave a clean undo after Init()
            StaticCustomUndoRecord.Start("Numbering Window Init");
            try
            {
                // Exceptions from InitUi are logged and the window is still built, so the undo
                // record below is always stopped and the tree may just show fewer schemes.
                InitUi();
            }
            catch (Exception ex)
            {
                Logger.LogException(ex);
            }
            StaticCustomUndoRecord.Stop(true);

            DataContext = this;
            // Assigned after InitUi. This is still early enough, because the flag is only read in
            // the Loaded handler.
            this.skipToAdvancedOptionsWindow = skipToAdvancedOptionsWindow;
        }

        /// <summary>
        /// Moves the caret only when hidden text is not displayed and the whole selection is
        /// hidden, where Font.Hidden returns -1, Word's true value for this tri-state property. The
        /// result is a collapsed selection at the old end. For an end at position 50, the range
        /// moves to 51 and then steps back to 50. At the document end, Move returns 0 and the range
        /// stays at 50.
        /// </summary>
        private void UnHideRange()
        {
            var selection = ThisAddIn.Instance.Application.Selection.Range;

            if (ThisAddIn.Instance.Application.ActiveWindow.View.ShowHiddenText == false)
            {
                if (selection.Font.Hidden == -1)
                {
                    var rng = ThisAddIn.Instance.Application.ActiveDocument.Range(selection.End, selection.End);
                    var count = rng.Move(WdUnits.wdCharacter, 1);

                    if (count > 0)
                        rng = ThisAddIn.Instance.Application.ActiveDocument.Range(rng.End - 1, rng.End - 1);
                    rng.Select();
                }
            }
        }

        /// <summary>
        /// The items are keys 1 to 9 at indexes 0 to 8, then the translated "All" with key 0 at
        /// index 9. The level handlers work with SelectedIndex, not the key, so index i means level
        /// i+1, and index 9, or any index past the scheme's level count, means all levels.
        /// </summary>
        private void PopulateCbParagraphNumberingLevels()
        {
            List<KeyValuePair<int, string>> items = new List<KeyValuePair<int, string>>();
            for (int i = 1; i <= 9; i++)
            {
                items.Add(new KeyValuePair<int, string>(i, i.ToString()));
            }
            items.Add(new KeyValuePair<int, string>(0, LanguageManager.GetTranslation(382, "All")));

            CbParagraphNumberingLevels.ItemsSource = items;
            CbParagraphNumberingLevels.DisplayMemberPath = "Value";
            CbParagraphNumberingLevels.SelectedValuePath = "Key";
            CbParagraphNumberingLevels.SelectedIndex = 0;
        }

        /// <summary>
        /// Sets every tree node's general expanded state to value. With reset, each node's own
        /// IsExpanded is first cleared. In COLLAPSE_ALL mode an expand call marks each node
        /// expanded individually and leaves ExpandGeneral false.
        /// </summary>
        private void ExpandCollapseAll(bool value, bool reset = false)
        {
            ExpandGeneral = value;
            foreach (IExpandable item in Expandables)
            {
                item.SetGeneralIsExpanded(value);
                if (reset)
                {
                    item.IsExpanded = false;
                }
                if (expandBehavior == NumberingExpandBehavior.COLLAPSE_ALL && value)
                {
                    ExpandGeneral = false;
                    item.IsExpanded = true;
                }
            }
        }

        /// <summary>
        /// Stops the open custom undo record with false before touching the firm list document, and
        /// starts a new unnamed record at the end. Without that, the close-time work would be
        /// recorded in the previous record.
        /// </summary>
        private void ParagraphNumberingMainWindow_Closed(object sender, EventArgs e)
        {
            StaticCustomUndoRecord.Stop(false);

            using (new DocumentUndoTransaction("Numbering Window Closed"))
            {
                try
                {
                    if (ThisAddIn.FirmListDocument != null)
                    {
                        try
                        {
                            // The active document is captured before the firm list document is
                            // closed, so the user's document can be activated again afterwards.
                            var initialDoc = ThisAddIn.Instance.Application.ActiveDocument;

                            if (!ThisAddIn.FirmListDocument.Saved)
                            {
                                // Marking the document as saved before Close keeps Word from
                                // treating it as modified when it is closed without saving.
                                ThisAddIn.FirmListDocument.Saved = true;
                            }

                            // FullName is read before Close, because the document object cannot be
                            // queried once it is closed. The path is then used to delete the file
                            // from disk.
                            var filename = ThisAddIn.FirmListDocument.FullName;

                            ThisAddIn.FirmListDocument.Close(WdSaveOptions.wdDoNotSaveChanges);
                            File.Delete(filename);

                            // Clearing the static reference tells the rest of the add-in, for
                            // example UpdateListTemplateParagraphStyleFollowingStyle, that no firm
                            // list document is open anymore.
                            ThisAddIn.FirmListDocument = null;

                            if(initialDoc != null)
                            {
                                initialDoc.Activate();
                            }
                        }
                        catch (Exception)
                        {

                        }
                    }
                }
                catch (Exception ex)
                {
                    Logger.LogException(ex);
                }
            }

            // Handlers are removed from every managed scheme and, separately, from the selected
            // scheme. The selection can be a read-only clone that is not in the manager's lists
            // but got its own handlers when it was selected.
            foreach (var scheme in GetAllParagraphNumberingSchemes())
            {
                RemoveParagraphNumberingLevelPropertyChangeHandler(scheme);
            }
            if (SelectedParagraphNumberingScheme != null)
            {
                RemoveParagraphNumberingLevelPropertyChangeHandler(SelectedParagraphNumberingScheme);
            }

            // Saves the current flag under the same registry name the constructor reads, so the
            // next window starts with the same visibility of unknown lists.
            RegistryManager.SaveToRegistry(UNKNOWN_LISTS_HIDDEN, UnknownListsHidden.ToString());


            StaticCustomUndoRecord.Start();
        }

        /// <summary>
        /// Runs under a loading window. It hooks level change handlers, clears any selection, and
        /// resets KnownLists to an empty list. It then loads synced schemes, syncs firm schemes
        /// from JSON or the firm document, and finally syncs from the active document in its own
        /// undo transaction. Afterwards, KnownLists is written as JSON to the "KnownLists" registry
        /// value.
        /// </summary>
        private void InitUi()
        {
            using (new LoadingWindowWrapper(takeControl: true))
            {
                SetParagraphNumberingLevelPropertyChangeHandler();

                ClearParagraphNumberingSchemeSelection();
                ThisAddIn.Instance.KnownLists = new List<string>();

                ParagraphNumberingSchemeManager.LoadSynchedParagraphNumberingSchemes();

                if (usesFirmJSON)
                {
                    ParagraphNumberingSchemeManager.SyncWithListTemplatesFromFirmJSON();
                }
                else
                {
                    ParagraphNumberingSchemeManager.SyncWithListTemplatesFromFirmDocument();
                }

                //hack to leave a clean undo after SchemeManger.Sync
                StaticCustomUndoRecord.Stop(false);

                using (new DocumentUndoTransaction("Loading Schemes from Active Document"))
                {
                    try
                    {
                        // Failures here are logged inside the transaction, so schemes already
                        // loaded from the firm source stay available even if reading the active
                        // document's list templates fails.
                        ParagraphNumberingSchemeManager.SyncWithListTemplatesFromDocument(false);
                    }
                    catch (Exception ex)
                    {
                        Logger.LogException(ex);
                    }
                }

                StaticCustomUndoRecord.Start();

                RegistryManager.SaveToRegistry("KnownLists", JsonConvert.SerializeObject(ThisAddIn.Instance.KnownLists));
            }
        }

        /// <summary>
        /// The active document category wins when the "use active document schemes" setting is on
        /// and that category has at least one scheme. Otherwise the stored start location picks
        /// favourites, firm, synced or the last used scheme. An unknown location leaves nothing
        /// selected.
        /// </summary>
        private void SetStartingLocation()
        {
            var location =
                ParagraphNumberingSettingRepository.Instance.TreeViewStartLocation;
            if( ParagraphNumberingSettingRepository.Instance.UseActiveDocumentSchemesForStartLocation && ParagraphNumberingSchemeManager.Instance.ActiveDocumentParagraphNumberingSchemes.Count > 0)
            {
                SelectFistItemOfCategory(ParagraphNumberingSchemeManager.Instance.ActiveDocumentParagraphNumberingSchemeType);
                return;
            }

            switch (location)
            {
                case TreeViewStartLocation.FAVOURITE:
                    SelectFistItemOfCategory(ParagraphNumberingSchemeManager.Instance.FavoritesParagraphNumberingSchemeType);
                    break;
                case TreeViewStartLocation.FIRM:
                    SelectFistItemOfCategory(ParagraphNumberingSchemeManager.Instance.FirmDocumentParagraphNumberingSchemeType);
                    break;
                case TreeViewStartLocation.LAST_USED:
                    var paragraphNumberingScheme = ParagraphNumberingSchemeManager.GetLastUsedParagraphNumberingScheme();                    
                    SelectScheme(paragraphNumberingScheme);
                    break;
                case TreeViewStartLocation.SYNCED:
                    SelectFistItemOfCategory(ParagraphNumberingSchemeManager.Instance.SyncedParagraphNumberingSchemeType);
                    break;
                default:
                    break;
            }
        }

        /// <summary>
        /// The key is the category path from the tree root down to the scheme, and the value is the
        /// scheme itself. Each step searches the previous category's container, and falls back to
        /// the root when a container was not found. The scheme becomes the model selection even if
        /// no tree item could be found, so the level panel still fills. A pair with both parts null
        /// selects nothing.
        /// </summary>
        private void SelectScheme(KeyValuePair<List<ParagraphNumberingSchemeCategory>, ParagraphNumberingScheme> scheme)
        {
            if (scheme.Key != null)
            {
                TreeViewItem schemeCategoryTree = null;
                foreach (ParagraphNumberingSchemeCategory category in scheme.Key)
                {
                    schemeCategoryTree = FindTreeViewChild((ItemsControl)schemeCategoryTree ?? TreeNumberingSchemes, category);
                    if (expandDefault)
                    {
                        category.IsExpanded = true; ;
                    }
                }
                var schemeTreeIten = schemeCategoryTree == null ? null : FindTreeViewChild(schemeCategoryTree, scheme.Value);
                if (schemeTreeIten != null)
                {
                    schemeTreeIten.IsSelected = true;
                }
                SetSelectedParagraphNumberingScheme(scheme.Value);
            }
            else if (scheme.Value != null)
            {
                var schemeTreeIten = FindTreeViewChild(TreeNumberingSchemes, scheme.Value);
                if (schemeTreeIten != null)
                {
                    schemeTreeIten.IsSelected = true;
                }
                SetSelectedParagraphNumberingScheme(scheme.Value);
            }
        }

        /// <summary>
        /// Searches depth-first through ItemContainerGenerator, first among this control's direct
        /// containers and then recursively inside each child container. ContainerFromItem returns
        /// null for items whose containers have not been generated, so unrealized branches are not
        /// searched. When a match is found and expandDefault is set, each ancestor's IExpandable
        /// data context is expanded as the recursion unwinds.
        /// </summary>
        private TreeViewItem FindTreeViewChild(ItemsControl treeviewItem, object item)
        {
            var container = treeviewItem.ItemContainerGenerator.ContainerFromItem(item) as TreeViewItem;
            if (container != null)
            {
                return container;
            }

            foreach (var obj in treeviewItem.Items)
            {
                var itemContainer = treeviewItem.ItemContainerGenerator.ContainerFromItem(obj) as TreeViewItem;
                if (itemContainer != null)
                {
                    var foundItem = FindTreeViewChild(itemContainer, item);
                    if (foundItem != null)
                    {
                        if (expandDefault)
                        {
                            if (itemContainer.DataContext is IExpandable)
                            {
                                (itemContainer.DataContext as IExpandable).IsExpanded = true;
                            }
                        }
                        return foundItem;
                    }
                }
            }

            return null;
        }

        /// <summary>
        /// Looks up the container of the given top-level scheme type and selects the first scheme
        /// found beneath it, using the category path from FindFirstScheme to reach the scheme's
        /// tree item. Nothing happens when the type has no container or no child items. The path
        /// always starts below this type, which is why the walk begins at its container and not at
        /// the tree root.
        /// </summary>
        private void SelectFistItemOfCategory(ParagraphNumberingSchemeType item)
        {
            var treeViewItem = TreeNumberingSchemes.ItemContainerGenerator.ContainerFromItem(item) as TreeViewItem;
            if (treeViewItem != null)
            {
                if (treeViewItem.Items?.Count > 0)
                {
                    if (expandDefault)
                    {
                        item.IsExpanded = true;
                    }
                    var kv = FindFirstScheme(treeViewItem.ItemsSource as IList<object>);
                    if (kv.Key != null && kv.Value != null)
                    {
                        TreeViewItem schemeCategoryTree = null;
                        foreach (ParagraphNumberingSchemeCategory category in kv.Key)
                        {
                            schemeCategoryTree = (schemeCategoryTree ?? treeViewItem).ItemContainerGenerator.ContainerFromItem(category) as TreeViewItem;
                            if (expandDefault)
                            {
                                category.IsExpanded = true; ;
                            }
                        }
                        if (schemeCategoryTree != null)
                        {
                            var schemeTreeIten = schemeCategoryTree.ItemContainerGenerator.ContainerFromItem(kv.Value) as TreeViewItem;
                            if (schemeTreeIten != null)
                            {
                                schemeTreeIten.IsSelected = true;
                            }
                        }
                        SetSelectedParagraphNumberingScheme(kv.Value);
                    }
                    else if (kv.Value != null)
                    {
                        var schemeTreeIten = treeViewItem.ItemContainerGenerator.ContainerFromItem(kv.Value) as TreeViewItem;
                        if (schemeTreeIten != null)
                        {
                            schemeTreeIten.IsSelected = true;
                        }
                        SetSelectedParagraphNumberingScheme(kv.Value);
                    }
                }
            }
        }

        /// <summary>
        /// Returns the first scheme in item order, searching categories depth-first, together with
        /// the path of categories that leads to it. A scheme found directly in this list gets a
        /// null path, and a list with no scheme anywhere gives two nulls. Example: for [CatA
        /// (empty), CatB [CatC [S1]], S2], CatA yields nothing and CatB yields path [CatB, CatC]
        /// with S1, so S2 is never reached.
        /// </summary>
        private KeyValuePair<List<ParagraphNumberingSchemeCategory>, ParagraphNumberingScheme> FindFirstScheme(IList<object> list)
        {
            foreach (var item in list)
            {
                if (item is ParagraphNumberingSchemeCategory)
                {
                    var p = FindFirstSchemeFromCategory(item as ParagraphNumberingSchemeCategory);
                    if (p != null)
                    {
                        var newCatList = new List<ParagraphNumberingSchemeCategory> { item as ParagraphNumberingSchemeCategory };
                        newCatList.AddRange(p.Value.Key);
                        return new KeyValuePair<List<ParagraphNumberingSchemeCategory>, ParagraphNumberingScheme>(
                            newCatList, p.Value.Value);
                    }
                }
                else if (item is ParagraphNumberingScheme)
                {
                    return new KeyValuePair<List<ParagraphNumberingSchemeCategory>, ParagraphNumberingScheme>(null, item as ParagraphNumberingScheme);
                }
            }
            return new KeyValuePair<List<ParagraphNumberingSchemeCategory>, ParagraphNumberingScheme>(null, null);
        }

        /// <summary>
        /// Wraps FindFirstScheme for a category's items. It turns a null path into an empty list so
        /// the caller can AddRange it, and returns null, rather than an empty pair, when the
        /// category contains no scheme.
        /// </summary>
        private KeyValuePair<List<ParagraphNumberingSchemeCategory>, ParagraphNumberingScheme>? FindFirstSchemeFromCategory(ParagraphNumberingSchemeCategory category)
        {
            var schemeFound = FindFirstScheme(category.Items as IList<object>);
            if (schemeFound.Key == null && schemeFound.Value == null)
            {
                return null;
            }
            if (schemeFound.Key == null)
            {
                schemeFound = new KeyValuePair<List<ParagraphNumberingSchemeCategory>, ParagraphNumberingScheme>(new List<ParagraphNumberingSchemeCategory>(), schemeFound.Value);
            }
            return schemeFound;
        }

        /// <summary>
        /// In skip mode, this hides the toolbar and the window, opens the advanced options dialog,
        /// and closes, all inside one undo record. Otherwise it expands or collapses the tree and
        /// selects the start location. It then moves the caret to the start of the first list in a
        /// non-empty selection and, if the setting allows, selects the scheme matching that list.
        /// Finally it hides the toolbar and remembers whether it was showing.
        /// </summary>
        private void OnWindowLoaded(object sender, RoutedEventArgs e)
        {
            if (skipToAdvancedOptionsWindow)
            {
                //hack to leave a clean undo after InitUi()
                StaticCustomUndoRecord.Start("Numbering Advanced Options");
                try
                {
                    if (ParagraphNumberingToolbarManager.Instance.windowIsShown)
                    {
                        this.wasParagraphNumberingToolbarManagerVisible = true;
                        ParagraphNumberingToolbarManager.Instance.EnsureWindowIsHidden();
                    }
                    else
                    {
                        this.wasParagraphNumberingToolbarManagerVisible = false;
                    }                    
                    Visibility = Visibility.Hidden;
                    SkipToAdvancedOptionsWindow();
                    Close();
                }
                catch (Exception ex)
                {
                    Logger.LogException(ex);
                }

                StaticCustomUndoRecord.Stop(true);
                return;
            }

            //hack to leave a clean undo after InitUi()
            StaticCustomUndoRecord.Start("Numbering Window Loaded");
            try
            {
                // Assigned before SetStartingLocation, because the tree search helpers read
                // expandDefault while choosing the start item.
                expandDefault = expandBehavior == NumberingExpandBehavior.EXPAND_ALL;

                SetStartingLocation();
                // In every mode except COLLAPSE_ALL, the general expanded state is cleared after
                // the start item is chosen, leaving only the nodes expanded along the way open.
                if (expandBehavior != NumberingExpandBehavior.COLLAPSE_ALL)
                {
                    ExpandCollapseAll(false);
                }

                var isListTemplateUsedInSelection = ListTemplateUtil.IsListTemplateUsedInSelection();
                if (isListTemplateUsedInSelection && !DocumentUtil.IsZeroLengthSelection())
                {
                    // Duplicate keeps the list's own range intact. Collapse, which defaults to the
                    // start, turns the range into a caret at the beginning of the first list, so
                    // later name lookups and the level match in
                    // SetSelectedParagraphNumberingScheme refer to one paragraph.
                    var currentParaRange = DocumentUtil.GetFirstListInSelection().Range.Duplicate;
                    currentParaRange.Collapse();
                    currentParaRange.Select();
                }

                if (ParagraphNumberingSettingRepository.Instance.UseActiveDocumentSchemesForStartLocation && isListTemplateUsedInSelection)
                {
                    // This lookup runs after any selection set by SetStartingLocation, so a
                    // matching active document scheme takes over from it. The tree item is
                    // selected separately, because SelectParagraphNumberingSchemeByName only
                    // changes the model.
                    var listTemplateName = ListTemplateUtil.GetNameOfListTemplateUsedInSelection();
                    SelectParagraphNumberingSchemeByName(listTemplateName);
                    
                    var scheme = TreeViewUtil.GetTreeViewItemFromChildObject(TreeNumberingSchemes, GetSelectedParagraphNumberingScheme());
                    if (scheme != null)
                    {
                        scheme.IsSelected = true;
                    }
                } 
                this.IsListTemplateUsedInDocumentSelection = isListTemplateUsedInSelection;


                if (ParagraphNumberingToolbarManager.Instance.windowIsShown)
                {
                    // UnwantedUnfocus is true only while the toolbar is being hidden, and is reset
                    // right after.
                    ThisAddIn.Instance.UnwantedUnfocus = true;
                    this.wasParagraphNumberingToolbarManagerVisible = true;
                    ParagraphNumberingToolbarManager.Instance.EnsureWindowIsHidden();
                    ThisAddIn.Instance.UnwantedUnfocus = false;
                }
                else
                {
                    this.wasParagraphNumberingToolbarManagerVisible = false;
                }


            }
            catch (Exception ex)
            {
                Logger.LogException(ex);
            }
            StaticCustomUndoRecord.Stop(true);
        }

        /// <summary>
        /// Looks only among active document schemes, and opens the dialog for the first one whose
        /// list template name equals the template used in the selection. The dialog is told to
        /// close this window when it returns. If the selection holds no list, or no scheme matches,
        /// nothing opens and the caller simply closes the window.
        /// </summary>
        private void SkipToAdvancedOptionsWindow()
        {
            var isListTemplateUsedInSelection = ListTemplateUtil.IsListTemplateUsedInSelection();

            if (isListTemplateUsedInSelection)
            {
                if (!DocumentUtil.IsZeroLengthSelection())
                {
                    var currentParaRange = DocumentUtil.GetFirstListInSelection().Range.Duplicate;
                    currentParaRange.Collapse();
                    currentParaRange.Select();
                }

                var listTemplateName = ListTemplateUtil.GetNameOfListTemplateUsedInSelection();
                foreach (var scheme in GetAllParagraphNumberingSchemesInActiveDocument())
                {
                    if (ListTemplateUtil.GetListTemplateName(scheme) == listTemplateName)
                    {
                        SetSelectedParagraphNumberingScheme(scheme);
                        OpenAdvancedOptionsWindow(scheme,true);
                        break;
                    }
                }
            }
        }

        /// <summary>
        /// The first active document scheme whose template name matches becomes the selection. With
        /// no match, the selection made by SetStartingLocation stays.
        /// </summary>
        private void SelectParagraphNumberingSchemeByName(string usedListTemplateName)
        {
            foreach (var scheme in GetAllParagraphNumberingSchemesInActiveDocument())
            {
                if (ListTemplateUtil.GetListTemplateName(scheme) == usedListTemplateName)
                {
                    SetSelectedParagraphNumberingScheme(scheme);
                    break;
                }
            }
        }

        private void SetParagraphNumberingLevelPropertyChangeHandler()
        {
            foreach (var scheme in GetAllParagraphNumberingSchemes())
            {
                SetParagraphNumberingLevelPropertyChangeHandler(scheme);
            }
        }

        /// <summary>
        /// Each handler is removed before it is added, so calling this several times for the same
        /// scheme, once from InitUi and again on each selection, leaves exactly one subscription
        /// per level and per level paragraph format.
        /// </summary>
        private void SetParagraphNumberingLevelPropertyChangeHandler(ParagraphNumberingScheme paragraphNumberingScheme)
        {
            foreach (var level in paragraphNumberingScheme.ParagraphNumberingLevels)
            {
                level.PropertyChanged -= OnParagraphNumberingLevelPropertyChanged;
                level.PropertyChanged += OnParagraphNumberingLevelPropertyChanged;
                level.ParagraphFormat.PropertyChanged -= OnParagraphNumberingLevelPropertyChanged;
                level.ParagraphFormat.PropertyChanged += OnParagraphNumberingLevelPropertyChanged;
            }
        }

        private void RemoveParagraphNumberingLevelPropertyChangeHandler(ParagraphNumberingScheme paragraphNumberingScheme)
        {
            foreach (var level in paragraphNumberingScheme.ParagraphNumberingLevels)
            {
                level.PropertyChanged -= OnParagraphNumberingLevelPropertyChanged;
                level.ParagraphFormat.PropertyChanged -= OnParagraphNumberingLevelPropertyChanged;
            }
        }

        private void OnParagraphNumberingLevelPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            OnParagraphNumberingLevelPropertyChanged();
        }

        /// <summary>
        /// Any property change on any hooked level, including levels of schemes that are not
        /// selected, rebuilds the preview for the selected scheme and keeps selectedParagraphIndex
        /// highlighted.
        /// </summary>
        private void OnParagraphNumberingLevelPropertyChanged()
        {
            ParagraphUtil.PopulateParagraphNumberingLevels(LevelUserControl.FdParagraphNumberingLevels.Blocks, GetSelectedParagraphNumberingScheme(), OnParagraphClick, selectedParagraphIndex);
        }

        /// <summary>
        /// Clicking empty tree space clears the selection. Scheme name clicks mark their event
        /// handled, so this tree-level handler does not also run for them unless it is registered
        /// for handled events.
        /// </summary>
        private void OnTreeNumberingSchemesMouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            ClearParagraphNumberingSchemeSelection();
        }

        /// <summary>
        /// Selection runs under a loading window, because SetSelectedParagraphNumberingScheme may
        /// sync levels with a list template in a Word document before it fills the preview.
        /// </summary>
        private void OnNumberingSchemeNameMouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            var textBlock = (TextBlock)sender;
           
            using (new LoadingWindowWrapper(takeControl: true))
            {
                SetSelectedParagraphNumberingScheme((ParagraphNumberingScheme)textBlock.DataContext);
            }            
            e.Handled = true;
        }

        /// <summary>
        /// Returns early when no scheme is selected, which is the case while
        /// ClearParagraphNumberingSchemeSelection resets the combo box. An index below the level
        /// count selects that level. Anything else, including the "All" item at index 9, wraps all
        /// levels. Example: with 4 levels, index 2 selects the third level, while index 6 and index
        /// 9 both select all levels.
        /// </summary>
        private void OnCbParagraphNumberingLevelsSelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            var scheme = GetSelectedParagraphNumberingScheme();
            if (scheme == null)
            {
                return;
            }

            var index = CbParagraphNumberingLevels.SelectedIndex;

            ParagraphUtil.MarkParagraphAsSelected(LevelUserControl.FdParagraphNumberingLevels.Blocks, index);
            
            selectedParagraphIndex = index;

            if (index < scheme.ParagraphNumberingLevels.Count)
            {
                allLevelsSelected = false;
                SelectedParagraphNumberingLevel = scheme.ParagraphNumberingLevels[index];
            } else
            {
                allLevelsSelected = true;
                SelectedParagraphNumberingLevelInterface = new ParagraphNumberingAllLevels(scheme.ParagraphNumberingLevels);
            }
        }

        private void OnBtnAdvanceOptionsClick(object sender, RoutedEventArgs e)
        {
            OpenAdvancedOptionsWindow(GetSelectedParagraphNumberingScheme(),false);
        }

        /// <summary>
        /// Shows the dialog modally with two callbacks: the first adds and applies the scheme and
        /// closes this window, the second reloads the synced schemes. After the dialog returns,
        /// this window is closed when asked, and the preview is rebuilt and complex level
        /// properties are raised again so edits made in the dialog appear.
        /// </summary>
        private void OpenAdvancedOptionsWindow(ParagraphNumberingScheme paragraphNumberingScheme, bool closeCurrentWindowOnAdvancedOptionsCancellation = false)
        {

            openedAdvancedOptionsDialog = new ParagraphNumberingAdvancedOptions(
                paragraphNumberingScheme,
                () =>
                {
                    AddAndApplyParagraphNumberingScheme(closeWindow: true);
                }, () =>
                {
                    ParagraphNumberingSchemeManager.LoadSynchedParagraphNumberingSchemes();
                }
            );
            openedAdvancedOptionsDialog.ShowDialog();

            if (closeCurrentWindowOnAdvancedOptionsCancellation)
            {
                Close();
            }

            //update FdParagraphNumberingLevels
            ParagraphUtil.PopulateParagraphNumberingLevels(LevelUserControl.FdParagraphNumberingLevels.Blocks, paragraphNumberingScheme, OnParagraphClick, selectedParagraphIndex);
            paragraphNumberingScheme.ParagraphNumberingLevels.ForEach(it => it.RaisePropertyChangedForComplexProps());
        }

        /// <summary>
        /// CallerMemberName fills in the calling property's name. This is why most setters call it
        /// without an argument, while UnknownListsHidden passes its constant explicitly.
        /// </summary>
        private void OnPropertyChanged([CallerMemberName] string propertyName = null)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }

        /// <summary>
        /// Callback given to the preview builder. It highlights the clicked paragraph, selects the
        /// level at that paragraph's position, and moves the combo box to the level's 1-based Index
        /// minus one. If that changes the combo box, its SelectionChanged handler runs and sets the
        /// same level again.
        /// </summary>
        private void OnParagraphClick(Paragraph selectedParagraph, ParagraphNumberingLevel numberingLevel)
        {
            ParagraphUtil.MarkParagraphAsSelected(LevelUserControl.FdParagraphNumberingLevels.Blocks,
                selectedParagraph);

            var index = ParagraphUtil.GetParagraphIndex(LevelUserControl.FdParagraphNumberingLevels.Blocks, selectedParagraph);

            selectedParagraphIndex = index;

            SelectedParagraphNumberingLevel = GetSelectedParagraphNumberingScheme().ParagraphNumberingLevels[index];
            CbParagraphNumberingLevels.SelectedIndex = numberingLevel.Index - 1;
        }

        private ParagraphNumberingScheme GetSelectedParagraphNumberingScheme()
        {
            return SelectedParagraphNumberingScheme;
        }

        private void OnBtnAddClick(object sender, RoutedEventArgs e)
        {
            AddAndApplyParagraphNumberingSchemeUsingWrappers();
        }

        private void OnBtnAddAndApplySchemeClick(object sender, RoutedEventArgs e)
        {
            AddAndApplyParagraphNumberingSchemeUsingWrappers();
        }

        /// <summary>
        /// Nests a loading window, an intensive document interaction scope that keeps screen
        /// updating on, and a custom undo record named after the template, so the whole
        /// add-and-apply can be undone as one step. The template name is read before the scheme is
        /// applied and is stored on the add-in afterwards, and TC fields are refreshed last.
        /// </summary>
        private void AddAndApplyParagraphNumberingSchemeUsingWrappers()
        {
            using (new LoadingWindowWrapper(takeControl: true))
            {
                var listTemplateName = ListTemplateUtil.GetListTemplateName(GetSelectedParagraphNumberingScheme());
                using (new IntensiveDocumentInteractionWrapper(suspendScreenUpdating:false, description: "Added and applied " + listTemplateName))
                {
                    try
                    {
                        StaticCustomUndoRecord.Start("Added and applied " + listTemplateName);
                        try
                        {
                            // With closeWindow true, the window is closed inside the undo record.
                            // The rest of this block still runs, and the record and wrapper scopes
                            // still end afterwards.
                            AddAndApplyParagraphNumberingScheme(closeWindow: true);
                            Globals.ThisAddIn.currentSelectedListTemplateName = listTemplateName;
                            Utils.ReplaceTcFieldsInDocument(ThisAddIn.Instance.Application.ActiveDocument);
                        }
                        catch (Exception ex)
                        {
                            Logger.LogException(ex);
                        }
                        StaticCustomUndoRecord.Stop(true);
                    }
                    catch (Exception ex)
                    {
                        Logger.LogException(ex);
                    }                    
                }
            }
        }


        /// <summary>
        /// Creates or updates the list template and styles for the selected scheme without styling
        /// the selection, and leaves the window open. Screen updating is suspended. ForShow is
        /// switched back to true even when creation throws, because the exception is caught inside.
        /// </summary>
        private void OnBtnAddSchemeClick(object sender, RoutedEventArgs e)
        {
            using (new LoadingWindowWrapper(takeControl: true))
            {
                var scheme = GetSelectedParagraphNumberingScheme(); //WARNING: This is done for performance issue, ForShow is an observable, and it is raising many events
                                                                    // on ParagraphNumberingLevelsBaseStyleCombined, MultilevelButtonMenu, DisplayTextOfParagraphNumberingScheme
                scheme.ForShow = false;
                var listTemplateName = ListTemplateUtil.GetListTemplateName(GetSelectedParagraphNumberingScheme());
                using (new IntensiveDocumentInteractionWrapper(suspendScreenUpdating: true, description: "Added " + listTemplateName))
                {
                    try
                    {
                        var listTemplate = CreateOrUpdateListTemplate();
                    }
                    catch (Exception ex)
                    {
                        Logger.LogException(ex);
                    }
                }
                scheme.ForShow = true;
            }
        }

        private void OnBtnEditSchemeClick(object sender, RoutedEventArgs e)
        {
            OpenAdvancedOptionsWindow(GetSelectedParagraphNumberingScheme(),false);
        }

        /// <summary>
        /// Only the manager's favourites collection changes. The document and the current selection
        /// stay as they are.
        /// </summary>
        private void OnBtnSetSchemeAsFavoriteClick(object sender, RoutedEventArgs e)
        {
            ParagraphNumberingSchemeManager.SetFavoriteParagraphNumberingScheme(GetSelectedParagraphNumberingScheme());
        }

        private void OnBtnRemoveSchemeFromFavoritesClick(object sender, RoutedEventArgs e)
        {
            ParagraphNumberingSchemeManager.RemoveFavoriteParagraphNumberingScheme(GetSelectedParagraphNumberingScheme());
        }

        /// <summary>
        /// Temporarily turns on hidden text display, and restores both view flags on the cancel
        /// return and at the end. The scheme is recorded as last used, and the exclude-from-TOC
        /// choice is written into the levels, before any branch, so a later cancel keeps both. A
        /// list in the selection with the same template name is replaced in place. A different
        /// template asks Yes, No or Cancel. No list at all adds the template and may style the
        /// selection with level 1.
        /// </summary>
        private void AddAndApplyParagraphNumberingScheme(bool closeWindow = true)
        {
            bool isListTemplateUsedInSelection = false;
            bool showHiddenText = ThisAddIn.Instance.Application.ActiveWindow.View.ShowHiddenText;
            bool showAll = ThisAddIn.Instance.Application.ActiveWindow.View.ShowAll;

            ThisAddIn.Instance.Application.ActiveWindow.View.ShowHiddenText = true;

            var scheme = GetSelectedParagraphNumberingScheme();
            ParagraphNumberingSchemeManager.SetLastUsedParagraphNumberingScheme(scheme);

            if (CbExcludeAllLevelsFromToc.IsChecked.Value)
            {
                foreach (ParagraphNumberingLevel level
                        in scheme.ParagraphNumberingLevels)
                {
                    level.ParagraphFormat.OutlineLevel =
                            WdOutlineLevel.wdOutlineLevelBodyText;
                }
            }
            if (ListTemplateUtil.IsListTemplateUsedInSelection())
            {
                var usedListTemplateName = ListTemplateUtil.GetNameOfListTemplateUsedInSelection();
                if (usedListTemplateName == ListTemplateUtil.GetListTemplateName(scheme))
                {
                    // Same template name as the list under the selection: the list template is
                    // rewritten from the scheme instead of a second template being added.
                    // isListTemplateUsedInSelection then stops the toolbar from being shown below.
                    scheme.ForShow = false;
                    ReplaceListTemplate(scheme, ListTemplateUtil.GetListTemplateByName(usedListTemplateName));
                    isListTemplateUsedInSelection = true;
                }
                else
                {
                    
                    var confirmationWindow = new VelvirenConfirmationWindow(
                        GetListTemplateInsertionWarningMessage(usedListTemplateName, scheme.Name),
                        LanguageManager.GetTranslation(1051, "Insert new numbering scheme"),
                        MessageBoxButton.YesNoCancel)
                    {
                        Height = 340,
                    };
                    confirmationWindow.ShowDialog();

                    // Cancel leaves the document unchanged apart from the last-used record and any
                    // outline levels set above, and does not close the window.
                    if (confirmationWindow.Result == MessageBoxResult.Cancel)
                    {
                        ThisAddIn.Instance.Application.ActiveWindow.View.ShowHiddenText = showHiddenText;
                        ThisAddIn.Instance.Application.ActiveWindow.View.ShowAll = showAll;
                        return;
                    } else if (confirmationWindow.Result == MessageBoxResult.Yes)
                    {
                        scheme.ForShow = false;
                        ReplaceListTemplate(scheme, ListTemplateUtil.GetListTemplateByName(usedListTemplateName));
                        isListTemplateUsedInSelection = true;
                    } else
                    {
                        scheme.ForShow = false;
                        if (IsSelectedParagraphNumberingSchemeReadOnly)
                        {
                            ParagraphNumberingSchemeManager.AddCustomParagraphNumberingSchemeToActiveDocumentSchemes(scheme);
                        }

                        if(doNotApplyToCurrentParagraph)
                        {
                            CreateOrUpdateListTemplate();
                        } else
                        {
                            // Inserts an empty paragraph after the last selected paragraph and
                            // selects it, falling back to the last selected paragraph when Next
                            // returns null. The template is then created and that paragraph gets
                            // the scheme's level-1 paragraph style.
                            var range = app.Selection.Range;
                            range.Paragraphs.Last.Range.InsertParagraphAfter();
                            var para = app.Selection.Paragraphs.Last;
                            var nextPara = para.Next()?.Range ?? app.Selection.Paragraphs.Last.Range;
                            nextPara.Select();
                            CreateOrUpdateListTemplate();

                            var paraStyleName = (object)ListTemplateUtil.GetParagraphStyleName(scheme, 1);
                            nextPara.set_Style(ref paraStyleName);
                        }
                    }

                }
            }
            else
            {
                scheme.ForShow = false;
                
                if (IsSelectedParagraphNumberingSchemeReadOnly)
                {
                    ParagraphNumberingSchemeManager.AddCustomParagraphNumberingSchemeToActiveDocumentSchemes(scheme);
                }
                
                // The level-1 style is applied to the selection unless the DoNotApplyLevel1Style
                // setting is on or the window was opened with doNotApply.
                var applyStyle = !ParagraphNumberingSettingRepository.Instance.DoNotApplyLevel1Style && !doNotApplyToCurrentParagraph;
                AddListTemplate(apply: applyStyle);
            }

            if (!doNotApplyToCurrentParagraph)
            {
                AddNewLinePrefixIfNecessary(scheme);
            } 

            // The toolbar is shown and refreshed only when a template was added rather than
            // replaced in place, and only if the ShowToolbarAfterInsert setting is on.
            if (!isListTemplateUsedInSelection && ParagraphNumberingSettingRepository.Instance.ShowToolbarAfterInsert)
            {
                ParagraphNumberingToolbarManager.Instance.ToggleVisibility(alwaysShow: true);
                ParagraphNumberingSchemeManager.RefreshActiveDocumentParagraphNumberingSchemes(GetSelectedParagraphNumberingScheme());
                ParagraphNumberingToolbarManager.Instance.SetSelectedParagraphNumberingScheme(SelectedParagraphNumberingScheme);
            }
            ThisAddIn.Instance.Application.ActiveWindow.View.ShowHiddenText = showHiddenText;
            ThisAddIn.Instance.Application.ActiveWindow.View.ShowAll = showAll;
            scheme.ForShow = true;
            if (closeWindow)
                Close();
        }

        private void OnBtnCancelClick(object sender, RoutedEventArgs e)
        {
            Close();
        }

        /// <summary>
        /// Updates the selected scheme's list template and styles in one undo record, then always
        /// closes the window, even after a logged error. An unchanged active document scheme is
        /// swapped for the firm scheme of the same name when there is one, and pending ToSync data
        /// is synced from the firm list document. New-line prefixes are removed and added again, so
        /// levels that no longer end in a new line lose their prefix.
        /// </summary>
        private void OnBtnUpdateClick(object sender, RoutedEventArgs e)
        {
            using (new LoadingWindowWrapper(takeControl: true))
            {
                using (new IntensiveDocumentInteractionWrapper(suspendScreenUpdating: false, description: "List template update"))
                {
                    try
                    {
                        StaticCustomUndoRecord.Start("List template update");
                        try
                        {
                            var scheme = GetSelectedParagraphNumberingScheme();

                            if (ParagraphNumberingSchemeManager.ActiveDocumentParagraphNumberingSchemes.Contains(scheme))
                            {
                                if (!scheme.Changed)
                                {
                                    var firmScheme = ParagraphNumberingSchemeManager.GetFirmScheme(scheme.Name);
                                    // GetFirmScheme returns a pair. When its Value is null, the
                                    // active document's own scheme is kept.
                                    scheme = firmScheme.Value ?? scheme;
                                    scheme.ForShow = true;
                                }

                                if(scheme.ToSync != null)
                                {
                                    ParagraphNumberingSchemeManager.SyncParagraphNumberingLevelsWithListTemplate(scheme, scheme.ToSync, ThisAddIn.FirmListDocument);
                                    scheme.ToSync = null;
                                }
                            }

                            ParagraphNumberingSchemeManager.SetLastUsedParagraphNumberingScheme(scheme);

                            ListTemplate listTemplate = ListTemplateUtil.GetListTemplateByName(ListTemplateUtil.GetListTemplateName(scheme));
                            UpdateListTemplate(scheme, listTemplate);
                            UpdateListTemplateParagraphStyles(scheme, listTemplate);
                            ParagraphNumberingSchemeManager.RefreshActiveDocumentParagraphNumberingSchemes(GetSelectedParagraphNumberingScheme());

                            RemoveNewLinePrefixIfNecessary(scheme);
                            AddNewLinePrefixIfNecessary(scheme);

                            Utils.ReplaceTcFieldsInDocument(ThisAddIn.Instance.Application.ActiveDocument);
                            scheme.ForShow = true;
                        }
                        catch (Exception ex)
                        {
                            Logger.LogException(ex);
                        }
                        StaticCustomUndoRecord.Stop(true);
                    }
                    catch (Exception ex)
                    {
                        Logger.LogException(ex);
                    }                    
                }
            }
            Close();
        }

        /// <summary>
        /// Rewrites the list template found under the selection from the selected scheme, marks
        /// that scheme as last used, refreshes TC fields and new-line prefixes, and always closes
        /// the window afterwards.
        /// </summary>
        private void OnBtnReplaceClick(object sender, RoutedEventArgs e)
        {
            using (new LoadingWindowWrapper(takeControl: true))
            {
                StaticCustomUndoRecord.Start("List template replacement");
                try
                {
                    ListTemplate listTemplate = ListTemplateUtil.GetListTemplateByName(ListTemplateUtil.GetNameOfListTemplateUsedInSelection());
                    ReplaceListTemplate(GetSelectedParagraphNumberingScheme(), listTemplate);
                    ParagraphNumberingSchemeManager.RefreshActiveDocumentParagraphNumberingSchemes(GetSelectedParagraphNumberingScheme());
                    ParagraphNumberingSchemeManager.SetLastUsedParagraphNumberingScheme(GetSelectedParagraphNumberingScheme());

                    Utils.ReplaceTcFieldsInDocument(ThisAddIn.Instance.Application.ActiveDocument);

                    RemoveNewLinePrefixIfNecessary(GetSelectedParagraphNumberingScheme());
                    AddNewLinePrefixIfNecessary(GetSelectedParagraphNumberingScheme());
                }
                catch (Exception ex)
                {
                    Logger.LogException(ex);
                }
                StaticCustomUndoRecord.Stop(true);
            }
            Close();
        }

        private void OnOptionsButtonClick(object sender, RoutedEventArgs e)
        {
            new ParagraphNumberingMainOptionsWindow().ShowDialog();
        }

        /// <summary>
        /// A right-click on a scheme name selects it in the tree and in the model first, so context
        /// menu commands act on the scheme that was clicked.
        /// </summary>
        private void OnNumberingSchemeNamePreviewMouseRightButtonUp(object sender, MouseButtonEventArgs e)
        {
            var listItem = (TextBlock)sender;
            var scheme = (ParagraphNumberingScheme)listItem.DataContext;

            var treeviewScheme = TreeViewUtil.GetTreeViewItemFromChildObject(TreeNumberingSchemes, scheme);
            if (treeviewScheme != null)
                treeviewScheme.IsSelected = true;
            SetSelectedParagraphNumberingScheme(scheme);
        }

        /// <summary>
        /// Asks for confirmation, then deletes the template and its linked styles inside one undo
        /// record. It clears the selection, recomputes whether the selection still uses a list, and
        /// removes the scheme from the manager's active document collection.
        /// </summary>
        private void OnDeleteActiveDocumentSchemeButtonClick(object sender, RoutedEventArgs e)
        {

            var menuitem = (MenuItem)sender;
            var scheme = (ParagraphNumberingScheme)menuitem.DataContext;
            var confirmationWindow = new VelvirenConfirmationWindow(
                        LanguageManager.GetTranslation(1106, "Click OK to delete this numbering scheme’s styles from the current document."),
                        LanguageManager.GetTranslation(1071, "Delete numbering scheme"),
                        MessageBoxButton.OKCancel);
            confirmationWindow.ShowDialog();
            if (confirmationWindow.Result == MessageBoxResult.Cancel)
            {
                return;
            }
            using (new LoadingWindowWrapper(takeControl: true))
            {
                var listTemplateName = ListTemplateUtil.GetListTemplateName(scheme);
                using (new IntensiveDocumentInteractionWrapper(suspendScreenUpdating: false, description: $"Deleted {listTemplateName}"))
                {
                    try
                    {
                        StaticCustomUndoRecord.Start($"Deleted {listTemplateName}");
                        try
                        {
                            ListTemplateUtil.DeleteListTemplateAndLinkedStyles(scheme);
                            ClearParagraphNumberingSchemeSelection();
                            IsListTemplateUsedInDocumentSelection = ListTemplateUtil.IsListTemplateUsedInSelection();
                            ParagraphNumberingSchemeManager.RemoveActiveDocumentParagraphNumberingScheme(scheme);
                        }
                        catch (Exception ex)
                        {
                            Logger.LogException(ex);
                        }
                        StaticCustomUndoRecord.Stop(true);

                        
                    }
                    catch (Exception ex)
                    {
                        Logger.LogException(ex);
                    }
                }
            }
        }

        /// <summary>
        /// The scheme comes from the menu item's data context, so editing works even when that
        /// scheme is not the current selection.
        /// </summary>
        private void OnEditActiveDocumentSchemeButtonClick(object sender, RoutedEventArgs e)
        {
            var scheme = (ParagraphNumberingScheme)(sender as MenuItem).DataContext;
            OpenAdvancedOptionsWindow(scheme,false);
        }

        /// <summary>
        /// Looks up the first paragraph recorded for the selected scheme. When there is no entry,
        /// FirstOrDefault yields a default pair with a null value and nothing happens. Otherwise
        /// the caret goes to the start of that paragraph and Word scrolls it into view.
        /// </summary>
        private void OnMoveCursorToFirstParagraphInListClick(object sender, RoutedEventArgs e)
        {
            var range = ParagraphNumberingSchemeManager.Instance.FirstParagraphsOfUsedActiveDocumentSchemes?.FirstOrDefault(
                x => x.Key == SelectedParagraphNumberingScheme).Value?.Range;
            if (range != null)
            {
                range.Collapse();
                range.Select();

                ThisAddIn.Instance.Application.ActiveWindow.ScrollIntoView(range);
            }

        }

        /// <summary>
        /// Word's ListLevels collection is 1-based, so index 1 is the first level. Its linked style
        /// is applied to every paragraph in the selection, but only if apply is true and the name
        /// is not blank.
        /// </summary>
        private void AddListTemplate(bool apply = true)
        {
            var listTemplate = CreateOrUpdateListTemplate();
            if (apply && !string.IsNullOrWhiteSpace(listTemplate.ListLevels[1].LinkedStyle))
            {
                ThisAddIn.Instance.Application.Selection.Range.Paragraphs.set_Style(listTemplate.ListLevels[1].LinkedStyle);
            }
        }

        /// <summary>
        /// Convenience overload that works on the currently selected scheme.
        /// </summary>
        private ListTemplate CreateOrUpdateListTemplate()
        {
            return CreateOrUpdateListTemplate(GetSelectedParagraphNumberingScheme());
        }

        /// <summary>
        /// Reuses an existing template with the scheme's template name, or adds one to
        /// nativeDocument. The first argument to ListTemplates.Add is the outline-numbered flag,
        /// true only for schemes with more than one level. Example: a one-level scheme gets a
        /// single-level template. Styles are always copied when they are created here.
        /// </summary>
        private ListTemplate CreateOrUpdateListTemplate(ParagraphNumberingScheme paragraphNumberingScheme)
        {
            bool isMultilevel = paragraphNumberingScheme.ParagraphNumberingLevels.Count > 1;
            object listTemplateName = ListTemplateUtil.GetListTemplateName(paragraphNumberingScheme);
            object outlinedListType = true;
            object singleLevelListType = false;

            ListTemplate listTemplate = ListTemplateUtil.GetListTemplateByName(listTemplateName.ToString());
            if (listTemplate == null)
            {
                if (isMultilevel)
                {
                    {
                        listTemplate = nativeDocument.ListTemplates.Add(ref outlinedListType, ref listTemplateName);
                    }
                }
                else
                {
                    listTemplate = nativeDocument.ListTemplates.Add(ref singleLevelListType, ref listTemplateName);

                }
            }

            UpdateListTemplate(paragraphNumberingScheme, listTemplate);
            UpdateListTemplateParagraphStyles(paragraphNumberingScheme, listTemplate, copystyles: true);
            return listTemplate;
        }

        /// <summary>
        /// Makes sure the base style exists first. ReplaceListTemplateInDocument is then called
        /// only if the scheme's name appears in the active document, firm, synced or built-in
        /// collections, checked in that order. A scheme whose name is in none of them changes
        /// nothing.
        /// </summary>
        private void ReplaceListTemplate(ParagraphNumberingScheme replacementParagraphNumberingScheme, ListTemplate listTemplate)
        {
            EnsureBaseStyleExist(replacementParagraphNumberingScheme);
            if (ParagraphNumberingSchemeManager.Instance?.ActiveDocumentParagraphNumberingSchemes != null
            && ParagraphNumberingSchemeManager.Instance.ActiveDocumentParagraphNumberingSchemes.Any(x =>
                ((ParagraphNumberingScheme)x).Name == replacementParagraphNumberingScheme.Name))
            {
                ReplaceListTemplateInDocument(replacementParagraphNumberingScheme, listTemplate);
            }
            else if (ParagraphNumberingSchemeManager.Instance?.FirmDocumentParagraphNumberingSchemes != null
            && ListTemplateUtil.CheckIfNumberingSchemeIsInFirmListDocument(ParagraphNumberingSchemeManager.Instance.FirmDocumentParagraphNumberingSchemes,
                replacementParagraphNumberingScheme.Name))
            {
                ReplaceListTemplateInDocument(replacementParagraphNumberingScheme, listTemplate);
            }
            else if (ParagraphNumberingSchemeManager.Instance?.SyncedParagraphNumberingSchemes != null
                    && ParagraphNumberingSchemeManager.Instance.SyncedParagraphNumberingSchemes.Any(
                        x => x.Name == replacementParagraphNumberingScheme.Name))
            {
                ReplaceListTemplateInDocument(replacementParagraphNumberingScheme, listTemplate);
            }
            else if (ParagraphNumberingSchemeManager.Instance?.BuiltInParagraphNumberingSchemes !=
                        null
                     && ParagraphNumberingSchemeManager.Instance.BuiltInParagraphNumberingSchemes.Any(
                         x => x.Name == replacementParagraphNumberingScheme.Name))
            {
                ReplaceListTemplateInDocument(replacementParagraphNumberingScheme, listTemplate);
            }
        }

        /// <summary>
        /// Copies each scheme level into the template level with the same number, scheme level i-1
        /// to ListLevels[i]. A font preference left null does not touch the template. An empty name
        /// falls back to the paragraph format's font, and a size of 9999999 is replaced by the
        /// paragraph format's size, with 9999999 written when that is null. Booleans become -1 or 0
        /// as Word expects.
        /// </summary>
        private void UpdateListTemplate(ParagraphNumberingScheme paragraphNumberingScheme, ListTemplate listTemplate)
        {
            // The lists using this template are gathered once, before any level changes, and
            // passed to AddRemoveNewLineCharacterIfExists for every level.
            var connectedLists = ListTemplateUtil.GetAllListsUsingListTemplate(listTemplate.Name);
            for (int levelIndex = 1; levelIndex <= paragraphNumberingScheme.ParagraphNumberingLevels.Count; levelIndex++)
            {
                ParagraphNumberingLevel paragraphNumberingLevel = paragraphNumberingScheme.ParagraphNumberingLevels[levelIndex - 1];
                ListLevel listLevel = listTemplate.ListLevels[levelIndex];

                if (paragraphNumberingLevel.FontPreferences.Name != null)
                {
                    listLevel.Font.Name =
                        (paragraphNumberingLevel.FontPreferences.Name == "" ? paragraphNumberingLevel.ParagraphFormat.FontPreferences.Name : paragraphNumberingLevel.FontPreferences.Name);
                }

                if ((paragraphNumberingLevel.FontPreferences.Size ?? 0) > 0)
                {
                    listLevel.Font.Size = (paragraphNumberingLevel.FontPreferences.Size == 9999999 ? paragraphNumberingLevel.ParagraphFormat.FontPreferences.Size : paragraphNumberingLevel.FontPreferences.Size) ?? 9999999;
                }

                if (paragraphNumberingLevel.FontPreferences.NameBi != null)
                {
                    listLevel.Font.NameBi =
                        (paragraphNumberingLevel.FontPreferences.NameBi == "" ? paragraphNumberingLevel.ParagraphFormat.FontPreferences.NameBi : paragraphNumberingLevel.FontPreferences.NameBi);
                }

                if ((paragraphNumberingLevel.FontPreferences.SizeBi ?? 0) > 0)
                {
                    listLevel.Font.SizeBi = (paragraphNumberingLevel.FontPreferences.SizeBi == 9999999 ? paragraphNumberingLevel.ParagraphFormat.FontPreferences.SizeBi : paragraphNumberingLevel.FontPreferences.SizeBi) ?? 9999999;
                }

                if (paragraphNumberingLevel.FontPreferences.IsBold != null)
                {
                    listLevel.Font.Bold = (bool)paragraphNumberingLevel.FontPreferences.IsBold ? -1 : 0;
                }

                if (paragraphNumberingLevel.FontPreferences.IsItalic != null)
                {
                    listLevel.Font.Italic = (bool)paragraphNumberingLevel.FontPreferences.IsItalic ? -1 : 0;
                }

                if (paragraphNumberingLevel.FontPreferences.IsBoldBi != null)
                {
                    listLevel.Font.BoldBi = (bool)paragraphNumberingLevel.FontPreferences.IsBoldBi ? -1 : 0;
                }

                if (paragraphNumberingLevel.FontPreferences.IsItalicBi != null)
                {
                    listLevel.Font.ItalicBi = (bool)paragraphNumberingLevel.FontPreferences.IsItalicBi ? -1 : 0;
                }

                if (paragraphNumberingLevel.FontPreferences.UnderlineType != null)
                {
                    listLevel.Font.Underline = (WdUnderline)paragraphNumberingLevel.FontPreferences.UnderlineType;
                }

                if (paragraphNumberingLevel.FontPreferences.IsAllCaps != null)
                {
                    listLevel.Font.AllCaps = (bool)paragraphNumberingLevel.FontPreferences.IsAllCaps ? -1 : 0;
                }

                if (paragraphNumberingLevel.FontPreferences.IsSmallCaps != null)
                {
                    listLevel.Font.SmallCaps = (bool)paragraphNumberingLevel.FontPreferences.IsSmallCaps ? -1 : 0;
                }

                if (paragraphNumberingLevel.FontPreferences.HexColor != null)
                {
                    // Setting an RGB value from the WPF hex colour is tried first. If that throws,
                    // the same hex string is converted to a WdColor and set through Font.Color
                    // instead.
                    try
                    {
                        listLevel.Font.TextColor.RGB = Utils.GetRgbFromWpfColor(paragraphNumberingLevel.FontPreferences.HexColor);
                    }
                    catch (Exception)
                    {
                        listLevel.Font.Color = SoldeTo.Windows.ParagraphNumbering.Util.FontUtil.ConvertHexToWdColor(paragraphNumberingLevel.FontPreferences.HexColor);

                    }
                }

                // NumberStyle is cleared before NumberFormat is written and set to the level's own
                // style afterwards, so the format string is assigned while no numbering style is
                // active. Keep this order.
                listLevel.NumberStyle = WdListNumberStyle.wdListNumberStyleNone;

                if (paragraphNumberingLevel.BulletCharacterIsEnabled)
                {
                    listLevel.NumberFormat = SoldeTo.Common.BaseUtils.RemoveUnicodeControlCharacters(paragraphNumberingLevel.BulletCharacter);
                }
                else
                {
                    listLevel.NumberFormat = paragraphNumberingLevel.NumberFormat;
                }


                listLevel.NumberStyle = paragraphNumberingLevel.NumberStyle;
                // Inches are converted to points at 72 per inch and limited by
                // LimitMaxListLevelValues. Example: a 0.5 inch left indent with a 0.25 inch
                // special indent gives a text position of 36 + 18 = 54 points.
                listLevel.TabPosition = Utils.LimitMaxListLevelValues(app.InchesToPoints(paragraphNumberingLevel.TabPosition));
                listLevel.Alignment = paragraphNumberingLevel.NumberAlignment;
                listLevel.NumberPosition = Utils.LimitMaxListLevelValues(app.InchesToPoints(paragraphNumberingLevel.NumberIndent));
                float textPosition = app.InchesToPoints(paragraphNumberingLevel.ParagraphFormat.LeftIndent);

                if (paragraphNumberingLevel.ParagraphFormat.SpecialIndentType != SpecialParagraphIndentation.NONE)
                {
                    textPosition += app.InchesToPoints(paragraphNumberingLevel.ParagraphFormat.SpecialIndentValue);
                }

                listLevel.TextPosition = Utils.LimitMaxListLevelValues(textPosition);

                switch (paragraphNumberingLevel.TrailingCharacter)
                {
                    case Model.Enums.TrailingCharacter.TAB:
                        listLevel.TrailingCharacter = WdTrailingCharacter.wdTrailingTab;
                        break;
                    case Model.Enums.TrailingCharacter.SPACE:
                        listLevel.TrailingCharacter = WdTrailingCharacter.wdTrailingSpace;
                        break;
                    case Model.Enums.TrailingCharacter.NONE:
                        listLevel.TrailingCharacter = WdTrailingCharacter.wdTrailingNone;
                        break;
                    // NEW_LINE has no Word trailing character, so the template gets none. The line
                    // break is handled separately through AddRemoveNewLineCharacterIfExists and
                    // the new-line prefix methods.
                    case Model.Enums.TrailingCharacter.NEW_LINE:
                        listLevel.TrailingCharacter = WdTrailingCharacter.wdTrailingNone;
                        break;
                    default:
                        break;
                }

                listLevel.StartAt = paragraphNumberingLevel.StartAt;

                listLevel.ResetOnHigher = paragraphNumberingLevel.RestartAfterLevel;

                ListTemplateUtil.AddRemoveNewLineCharacterIfExists(paragraphNumberingLevel.TrailingCharacter, connectedLists, listTemplate.Name, paragraphNumberingLevel);

            }
        }

        /// <summary>
        /// The first pass gives each level a linked paragraph style: the template's existing linked
        /// style if it has one, otherwise a generated name. A style that does not exist yet is
        /// created and linked. An existing style is linked if needed and then updated. A second
        /// pass creates or updates continuation styles when the scheme asks for them, and following
        /// styles are set last.
        /// </summary>
        private void UpdateListTemplateParagraphStyles(ParagraphNumberingScheme paragraphNumberingScheme, ListTemplate listTemplate, bool copystyles = false)
        {
            EnsureBaseStyleExist(paragraphNumberingScheme);
            var hasToApplyStyleToContinuesParagraph = paragraphNumberingScheme.CreateContinuationParagraphStyles;
            for (int levelIndex = 1; levelIndex <= paragraphNumberingScheme.ParagraphNumberingLevels.Count; levelIndex++)
            {
                ParagraphNumberingLevel paragraphNumberingLevel = paragraphNumberingScheme.ParagraphNumberingLevels[levelIndex - 1];
                ListLevel listLevel = listTemplate.ListLevels[levelIndex];
                string paraStyleName = ListTemplateUtil.GetParagraphStyleName(paragraphNumberingScheme, levelIndex);
                if (!string.IsNullOrEmpty(listLevel.LinkedStyle))
                {
                    paraStyleName = listLevel.LinkedStyle;
                }
                Style paraStyle = ListTemplateUtil.GetParagraphStyleByName(paraStyleName);

                if (paraStyle == null)
                {
                    var newStyle = CreateParagraphStyle(paragraphNumberingScheme, paragraphNumberingLevel, paragraphNumberingScheme.BaseStyleName, paraStyleName, listLevel, copyStyles: copystyles);
                }
                else
                {
                    // Linking a list level to a style can change the style's indents, so left,
                    // right and first-line indents are captured before the assignment and written
                    // back right after.
                    if (listLevel.LinkedStyle != paraStyleName)
                    {
                        var ogLeftIndent = paraStyle.ParagraphFormat.LeftIndent;
                        var ogRightIndent = paraStyle.ParagraphFormat.RightIndent;
                        var ogFirstLineIndent = paraStyle.ParagraphFormat.FirstLineIndent;
                        listLevel.LinkedStyle = paraStyleName;
                        paraStyle.ParagraphFormat.LeftIndent = ogLeftIndent;
                        paraStyle.ParagraphFormat.RightIndent = ogRightIndent;
                        paraStyle.ParagraphFormat.FirstLineIndent = ogFirstLineIndent;
                    }
                    UpdateParagraphStyle(paragraphNumberingLevel, paraStyle, paragraphNumberingScheme.BaseStyleName, false);
                }
            }

            if (hasToApplyStyleToContinuesParagraph)
            {
                for (int levelIndex = 1; levelIndex <= paragraphNumberingScheme.ParagraphNumberingLevels.Count; levelIndex++)
                {
                    ParagraphNumberingLevel paragraphNumberingLevel = paragraphNumberingScheme.ParagraphNumberingLevels[levelIndex - 1];
                    ListLevel listLevel = listTemplate.ListLevels[levelIndex];
                    // The continuation name is derived from the linked style name and level index.
                    // When that yields nothing, the scheme's generated continuation name is used.
                    string paraStyleName = ListTemplateUtil.GetContinuationStyleNameFromLinkedStyleName(listLevel?.LinkedStyle, listLevel.Index);
                    if (string.IsNullOrEmpty(paraStyleName))
                    {
                        paraStyleName = ListTemplateUtil.GetContinuationParagraphStyleName(paragraphNumberingScheme, levelIndex);
                    }
                    Style paraStyle = ListTemplateUtil.GetParagraphStyleByName(paraStyleName);

                    if (paraStyle == null)
                    {
                        CreateContinuationParagraphStyle(paragraphNumberingScheme, paragraphNumberingLevel, paragraphNumberingScheme.BaseStyleName, paraStyleName);
                    }
                    else
                    {
                        UpdateParagraphStyle(paragraphNumberingLevel, paraStyle, paragraphNumberingScheme.BaseStyleName, true);
                    }


                }
            }

            UpdateListTemplateParagraphStyleFollowingStyle(paragraphNumberingScheme);
        }

        /// <summary>
        /// Looks the template up by the scheme's Name. For each level, the next paragraph style is
        /// the first comma-separated part of StyleToFollow, or the level's own style when that is
        /// empty, so paragraphs continue in the same style. Example: "Body Text,BT" becomes "Body
        /// Text".
        /// </summary>
        private void UpdateListTemplateParagraphStyleFollowingStyle(ParagraphNumberingScheme paragraphNumberingScheme)
        {
            var listtemplate = ListTemplateUtil.GetListTemplateByName(paragraphNumberingScheme.Name);
            foreach (var numberingLevel in paragraphNumberingScheme.ParagraphNumberingLevels)
            {
                var linkedStyleName = listtemplate.ListLevels[numberingLevel.Index]?.LinkedStyle;
                if (string.IsNullOrEmpty(linkedStyleName))
                {
                    linkedStyleName = ListTemplateUtil.GetParagraphStyleName(paragraphNumberingScheme, numberingLevel.Index);
                }
                var paraStyle = ListTemplateUtil.GetParagraphStyleByName(linkedStyleName);
                
                object nextParaStyle = string.IsNullOrEmpty(numberingLevel.ParagraphFormat.StyleToFollow) ?
                    paraStyle?.NameLocal : numberingLevel.ParagraphFormat.StyleToFollow.Split(',')[0];

                // A following style that the active document lacks is copied from the open firm
                // list document, but only for schemes found among the firm document schemes.
                if(nextParaStyle != null && !ListTemplateUtil.CheckIfStyleExistsInDocument(nextParaStyle.ToString()) && ThisAddIn.FirmListDocument != null)
                {
                    if (ParagraphNumberingSchemeManager.Instance?.FirmDocumentParagraphNumberingSchemes != null
                    && ListTemplateUtil.CheckIfNumberingSchemeIsInFirmListDocument(ParagraphNumberingSchemeManager.Instance.FirmDocumentParagraphNumberingSchemes,
                    paragraphNumberingScheme.Name))
                    {
                        var style = ListTemplateUtil.GetParagraphStyleByName(nextParaStyle.ToString(), ThisAddIn.FirmListDocument);
                        if (style != null)
                        {
                            CopyStyle(ThisAddIn.FirmListDocument, ThisAddIn.Instance.Application.ActiveDocument, style);
                        }
                    }
                }
                try
                {
                    paraStyle.set_NextParagraphStyle(ref nextParaStyle);
                }catch (Exception)
                {
                    //In the temporary library doc the following style doesnt exist. Do nothing.
                }
                
            }
        }

        /// <summary>
        /// A plain paragraph style type is changed on the level's own format to paragraph-only
        /// before the style is added. The new style is added while the selection carries
        /// baseStyleName, and the original style is put back on the selection's first paragraph
        /// afterwards. When a list level is given, it is linked to the new style before the style
        /// is updated.
        /// </summary>
        private Style CreateParagraphStyle(ParagraphNumberingScheme paragraphNumberingScheme, ParagraphNumberingLevel numberingLevel, string baseStyleName, string styleName, ListLevel listLevel = null, bool copyStyles = false)
        {
            if (numberingLevel.ParagraphFormat.StyleType == WdStyleType.wdStyleTypeParagraph)
            {
                numberingLevel.ParagraphFormat.StyleType = WdStyleType.wdStyleTypeParagraphOnly;
            }
            
            Style paraStyle = null;
            
            var originalSelectedStyle = SetBaseStyleOnSelection(baseStyleName);

            paraStyle = nativeDocument.Styles.Add(
                styleName,
                numberingLevel.ParagraphFormat.StyleType);

            SetBackOriginalStyleToSelection(originalSelectedStyle);

            if (listLevel != null)
            {
                listLevel.LinkedStyle = styleName;
            }

            UpdateParagraphStyle(numberingLevel, paraStyle, baseStyleName);
            
            return paraStyle;
        }

        /// <summary>
        /// Restores only the first paragraph of the selection, and does nothing when no original
        /// style was returned.
        /// </summary>
        private void SetBackOriginalStyleToSelection(Style originalStyle)
        {
            if (originalStyle != null)
            {
                var paragraphStyle = ThisAddIn.Instance.Application.Selection.Paragraphs[1];
                paragraphStyle.set_Style(originalStyle);
            }
        }

        /// <summary>
        /// Works like CreateParagraphStyle but uses the level's continuation paragraph format,
        /// links no list level, and updates the style with isContinuation set.
        /// </summary>
        private Style CreateContinuationParagraphStyle(ParagraphNumberingScheme paragraphNumberingScheme, ParagraphNumberingLevel numberingLevel, string baseStyleName, string styleName)
        {
            if (numberingLevel.ContinuationParagraphFormat.StyleType == WdStyleType.wdStyleTypeParagraph)
            {
                numberingLevel.ContinuationParagraphFormat.StyleType = WdStyleType.wdStyleTypeParagraphOnly;
            }

            Style paraStyle = null;
            

            var originalSelectedStyle = SetBaseStyleOnSelection(baseStyleName);

            paraStyle = nativeDocument.Styles.Add(
                styleName,
                numberingLevel.ContinuationParagraphFormat.StyleType);

            SetBackOriginalStyleToSelection(originalSelectedStyle);

            UpdateParagraphStyle(numberingLevel, paraStyle, baseStyleName, isContinuation: true);
            return paraStyle;
        }

        /// <summary>
        /// If the base style is missing, the user is told, and the scheme's BaseStyleName is
        /// permanently replaced by the standard style name. Later style creation and saving use
        /// that new name.
        /// </summary>
        private void EnsureBaseStyleExist(ParagraphNumberingScheme paragraphNumberingScheme)
        {
            if (!ListTemplateUtil.CheckStyleExists(paragraphNumberingScheme.BaseStyleName))
            {
                string standardStyleName = Utils.GetStandardStyleName();
                new VelvirenInformationWindow(
                    string.Format(LanguageManager.GetTranslation(607, "The style {0} was not found in the current document.\nThe chosen numbering system will use {1} as its base style."), paragraphNumberingScheme.BaseStyleName, standardStyleName),
                    Title)
                    .ShowDialog();
                paragraphNumberingScheme.BaseStyleName = standardStyleName;
            }
        }

        /// <summary>
        /// Removes the new-line prefix from every list that uses this scheme's template, whatever
        /// the level settings are.
        /// </summary>
        private void RemoveNewLinePrefixIfNecessary(ParagraphNumberingScheme paragraphNumberingScheme)
        {
            var lists = ListTemplateUtil.GetAllListsUsingListTemplate(ListTemplateUtil.GetListTemplateName(paragraphNumberingScheme));

            foreach (var list in lists)
            {
                ListTemplateUtil.RemoveNewLinePrefix(list);
            }
        }

        /// <summary>
        /// For each level, the entry "&lt;template name&gt;&lt;level index&gt;" is kept in the
        /// document property only while the level's trailing character is NEW_LINE, and every list
        /// using the template gets the prefix for that level. Example: level 2 of a template named
        /// "Legal" is stored as "Legal2". Prefixes are never removed here, which is why update
        /// paths call RemoveNewLinePrefixIfNecessary first.
        /// </summary>
        private void AddNewLinePrefixIfNecessary(ParagraphNumberingScheme paragraphNumberingScheme)
        {
            var lists = ListTemplateUtil.GetAllListsUsingListTemplate(ListTemplateUtil.GetListTemplateName(paragraphNumberingScheme));
            foreach (var numberingLevel in paragraphNumberingScheme.ParagraphNumberingLevels)
            {
                if (numberingLevel.TrailingCharacter == TrailingCharacter.NEW_LINE)
                {
                    AddToNewLineDocumentProperty(ListTemplateUtil.GetListTemplateName(paragraphNumberingScheme) + numberingLevel.Index);

                    foreach (var list in lists)
                    {
                        ListTemplateUtil.AddNewLinePrefix(list, numberingLevel.Index);
                    }
                } else
                {
                    RemoveFromNewLineDocumentProperty(ListTemplateUtil.GetListTemplateName(paragraphNumberingScheme) + numberingLevel.Index);
                }
            }
        }

        /// <summary>
        /// Reads the semicolon-separated "WordLX-NewLine-Levels" property, removes the first
        /// matching entry if there is one, and always writes the joined list back. A missing
        /// property counts as empty.
        /// </summary>
        private void RemoveFromNewLineDocumentProperty(string name)
        {
            var propertyValue = DocumentPropertyUtil.ReadProperty("WordLX-NewLine-Levels");
            List<string> levels = new List<string>();
            if (propertyValue != null)
            {
                levels = propertyValue.Split(';').ToList();
            }

            if(levels.Contains(name))
            {
                levels.Remove(name);
            }

            DocumentPropertyUtil.SaveShortProperty("WordLX-NewLine-Levels", string.Join(";", levels));
        }

        /// <summary>
        /// The matching add: the entry is appended only if it is not already present, so repeated
        /// updates leave no duplicates, and the property is written back every time.
        /// </summary>
        private void AddToNewLineDocumentProperty(string name)
        {
            var propertyValue = DocumentPropertyUtil.ReadProperty("WordLX-NewLine-Levels");
            List<string> levels = new List<string>();
            if(propertyValue != null)
            {
                levels = propertyValue.Split(';').ToList();
            }

            if(!levels.Contains(name))
            {
                levels.Add(name);
            }

            DocumentPropertyUtil.SaveShortProperty("WordLX-NewLine-Levels", string.Join(";", levels));
        }

        private ParagraphNumberingScheme GetActiveDocumentParagraphNumberingScheme(ListTemplate listTemplate)
        {
            return ParagraphNumberingSchemeManager.GetActiveDocumentParagraphNumberingScheme(listTemplate);
        }

        private List<ParagraphNumberingScheme> GetAllParagraphNumberingSchemes()
        {
            return ParagraphNumberingSchemeManager.GetAllParagraphNumberingSchemes();
        }

        private List<ParagraphNumberingScheme> GetAllParagraphNumberingSchemesInActiveDocument()
        {
            return ParagraphNumberingSchemeManager.GetAllParagraphNumberingSchemesInActiveDocument();
        }

        /// <summary>
        /// Fills {0} with the template now used in the selection and {1} with the chosen scheme.
        /// The English text is the fallback for translation 1050.
        /// </summary>
        private string GetListTemplateInsertionWarningMessage(string usedListTemplateName, string replacementListTemplateName)
        {
            return string.Format(LanguageManager.GetTranslation(1050,
@"The current selection is already using a numbering scheme '{0}'. If
you click Yes, all occurences of the '{0}' numbering scheme will be replaced in the document with the chosen scheme: '{1}' and the
original scheme will be removed.

Do you want to replace the current numbering scheme with your chosen numbering scheme?

If not, answer No and the new scheme will be added in a new paragraph"),
                                    usedListTemplateName, replacementListTemplateName);
        }

        /// <summary>
        /// Central selection step. It first syncs pending ToSync data, against the active document
        /// for active document schemes and against the firm list document for the rest, then clears
        /// ToSync. It sets ForShow and the active-document flag on the original, and clones
        /// read-only schemes so edits never touch the shared definition. Finally it hooks the level
        /// handlers, rebuilds the preview at level 1, and updates the bound flags and the
        /// exclude-from-TOC checkbox.
        /// </summary>
        private void SetSelectedParagraphNumberingScheme(ParagraphNumberingScheme paragraphNumberingScheme)
        {
            bool isActiveDocumentScheme = false;
            if(paragraphNumberingScheme.ToSync != null)
            {
                Document doc = ThisAddIn.FirmListDocument;
                if (ParagraphNumberingSchemeManager != null
                && ParagraphNumberingSchemeManager.ActiveDocumentParagraphNumberingSchemes != null
                && ParagraphNumberingSchemeManager.ActiveDocumentParagraphNumberingSchemes.Count > 0
                && ParagraphNumberingSchemeManager.ActiveDocumentParagraphNumberingSchemes.Contains(paragraphNumberingScheme))
                {
                    doc = ThisAddIn.Instance.Application.ActiveDocument;
                    isActiveDocumentScheme = true;
                }
                ParagraphNumberingSchemeManager.SyncParagraphNumberingLevelsWithListTemplate(paragraphNumberingScheme, paragraphNumberingScheme.ToSync, doc);
                paragraphNumberingScheme.ToSync = null;
            } else if (ParagraphNumberingSchemeManager != null
                && ParagraphNumberingSchemeManager.ActiveDocumentParagraphNumberingSchemes != null
                && ParagraphNumberingSchemeManager.ActiveDocumentParagraphNumberingSchemes.Count > 0
                && ParagraphNumberingSchemeManager.ActiveDocumentParagraphNumberingSchemes.Contains(paragraphNumberingScheme))
            {
                isActiveDocumentScheme = true;
            }
            paragraphNumberingScheme.ForShow = true;
            IsActiveDocumentSchemeSelected = isActiveDocumentScheme;

            IsSelectedParagraphNumberingSchemeReadOnly = ParagraphNumberingSchemeManager.IsReadOnlyParagraphNumberingScheme(paragraphNumberingScheme);
            if (IsSelectedParagraphNumberingSchemeReadOnly)
            {
                // Only the clone is selected and marked as added to the document, so adding or
                // editing a read-only scheme works on this copy.
                paragraphNumberingScheme = paragraphNumberingScheme.Clone();
                paragraphNumberingScheme.IsAddedToDocument = true;
            }
            SelectedParagraphNumberingScheme = paragraphNumberingScheme;
            
            if(SelectedParagraphNumberingScheme.ParagraphNumberingLevels.Count > 0)
            {
                SelectedParagraphNumberingLevel = SelectedParagraphNumberingScheme.ParagraphNumberingLevels[0];
            }
            
            // Hooking here covers schemes loaded after InitUi hooked its handlers, and fresh
            // clones, which no earlier call could have reached.
            SetParagraphNumberingLevelPropertyChangeHandler(SelectedParagraphNumberingScheme);
            // If the combo box was on another index, this assignment fires its SelectionChanged
            // handler, which now sees the new scheme and selects its first level.
            selectedParagraphIndex = CbParagraphNumberingLevels.SelectedIndex = 0;
            ParagraphUtil.PopulateParagraphNumberingLevels(LevelUserControl.FdParagraphNumberingLevels.Blocks, SelectedParagraphNumberingScheme, OnParagraphClick, 0);
            TbNumberingSchemeDescription.Text = SelectedParagraphNumberingScheme.Description;
            ParagraphNumberingSchemeLevelsContainer.IsEnabled = true;

            if (ListTemplateUtil.IsListTemplateUsedInSelection())
            {
                IsSelectedNumberingSchemeUsedInSelection = ListTemplateUtil.GetNameOfListTemplateUsedInSelection() ==
                    ListTemplateUtil.GetListTemplateName(SelectedParagraphNumberingScheme)
                    //if is readonly then its not used anyway
                    && !IsSelectedParagraphNumberingSchemeReadOnly;
            } else
            {
                IsSelectedNumberingSchemeUsedInSelection = false;
            }

            if (IsSelectedNumberingSchemeUsedInSelection && IsActiveDocumentSchemeSelected)
            {
                // Word's ListLevelNumber is 1-based, so a caret in a level-3 paragraph gives index
                // 2, the third preview paragraph. The index is only used if the preview has that
                // many paragraphs.
                var curParagraph = ThisAddIn.Instance.Application.Selection?.Range?.Paragraphs[1];

                //Select the list level which is applied to the selected paragraph
                if (curParagraph != null)
                {
                    var levelNr = curParagraph.Range.ListFormat.ListLevelNumber - 1;
                    if (LevelUserControl.FdParagraphNumberingLevels.Blocks.Count > levelNr)
                        OnParagraphClick((Paragraph)LevelUserControl.FdParagraphNumberingLevels.Blocks.ToList()[levelNr], SelectedParagraphNumberingLevel);
                }
            }

            CbExcludeAllLevelsFromToc.IsChecked = GetExcludeAllLevelsIsChecked();
        }

        /// <summary>
        /// The scheme is set to null before the combo box index is reset, so the SelectionChanged
        /// handler that the reset may fire returns early instead of reading levels from the old
        /// scheme.
        /// </summary>
        private void ClearParagraphNumberingSchemeSelection()
        {
            allLevelsSelected = false;
            SelectedParagraphNumberingLevel = null;
            SelectedParagraphNumberingScheme = null;
            selectedParagraphIndex = CbParagraphNumberingLevels.SelectedIndex = 0;
            TbNumberingSchemeDescription.Text = "";
            CbExcludeAllLevelsFromToc.IsChecked = false;
            ParagraphUtil.ClearParagraphs(LevelUserControl.FdParagraphNumberingLevels.Blocks);
            ParagraphNumberingSchemeLevelsContainer.IsEnabled = false;
        }

        /// <summary>
        /// After OK, deletes the template and its linked styles from the active document with
        /// screen updating suspended, then asks the admin web API to delete the personal scheme by
        /// name. The scheme leaves the manager's synced collection only when the API returns true.
        /// No custom undo record is opened here.
        /// </summary>
        private void OnDeleteSyncedDocumentSchemeButtonClick(object sender, RoutedEventArgs e)
        {
            if (sender != null)
            {
                var menuitem = (MenuItem)sender;
                var scheme = (ParagraphNumberingScheme)menuitem.DataContext;
                if (scheme != null)
                {
                    var confirmationWindow = new VelvirenConfirmationWindow(
                        LanguageManager.GetTranslation(1070, "Are you sure you want to delete this personal numbering scheme?"),
                        LanguageManager.GetTranslation(1071, "Delete numbering scheme"),
                        MessageBoxButton.OKCancel);
                    confirmationWindow.ShowDialog();
                    if (confirmationWindow.Result == MessageBoxResult.OK)
                    {
                        using (new LoadingWindowWrapper(takeControl: true))
                        {
                            var listTemplateName = ListTemplateUtil.GetListTemplateName(scheme);
                            using (new IntensiveDocumentInteractionWrapper(suspendScreenUpdating: true, description: $"Deleted {listTemplateName}"))
                            {
                                try
                                {
                                    ListTemplateUtil.DeleteListTemplateAndLinkedStyles(scheme);
                                    ClearParagraphNumberingSchemeSelection();
                                    IsListTemplateUsedInDocumentSelection = ListTemplateUtil.IsListTemplateUsedInSelection();

                                    var response = AdminPanelWebApi.DeleteParagraphNumberingScheme(scheme.Name);

                                    if (response)
                                    {
                                        ParagraphNumberingSchemeManager.RemoveSyncedParagraphNumberingScheme(scheme);
                                    }
                                }
                                catch (Exception ex)
                                {
                                    Logger.LogException(ex);
                                }
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Checking the box gives every level body-text outline level. Unchecking gives level N
        /// outline level N through GetOutlineLevelBasedOnLevelIndex. The scheme is marked Changed,
        /// so OnBtnUpdateClick keeps these edits instead of swapping in the firm scheme.
        /// </summary>
        private void CbExcludeAllLevelsFromToc_Click(object sender, RoutedEventArgs e)
        {
            CheckBox checkbox = sender as CheckBox;
            ParagraphNumberingScheme scheme = GetSelectedParagraphNumberingScheme();

            if (scheme != null && scheme.ParagraphNumberingLevels != null && scheme.ParagraphNumberingLevels.Count > 0)
            {
                foreach (ParagraphNumberingLevel level
                        in scheme.ParagraphNumberingLevels)
                {
                    if (checkbox != null)
                    {
                        if (checkbox.IsChecked.GetValueOrDefault() == true)
                        {
                            level.ParagraphFormat.OutlineLevel =
                            WdOutlineLevel.wdOutlineLevelBodyText;
                        }
                        else
                        {
                            level.ParagraphFormat.OutlineLevel = GetOutlineLevelBasedOnLevelIndex(level.Index);
                        }
                    }
                }
                scheme.Changed = true;
            }
        }

        /// <summary>
        /// True only when the scheme has at least one level and every level's outline level is body
        /// text. A null or empty scheme gives false.
        /// </summary>
        private bool GetExcludeAllLevelsIsChecked()
        {
            bool returnValue = false;
            ParagraphNumberingScheme scheme = GetSelectedParagraphNumberingScheme();

            if (scheme != null && scheme.ParagraphNumberingLevels != null && scheme.ParagraphNumberingLevels.Count > 0)
            {
                var countBodyText = scheme.ParagraphNumberingLevels.Where(x => x.ParagraphFormat.OutlineLevel == WdOutlineLevel.wdOutlineLevelBodyText).Count();
                if (countBodyText == scheme.ParagraphNumberingLevels.Count)
                {
                    returnValue = true;
                }
            }

            return returnValue;
        }

        /// <summary>
        /// Indexes 1 to 9 map to Word outline levels 1 to 9. Any other index gets body text.
        /// </summary>
        private WdOutlineLevel GetOutlineLevelBasedOnLevelIndex(int numberingLevelIndex)
        {
            WdOutlineLevel returnValue = WdOutlineLevel.wdOutlineLevelBodyText;

            switch(numberingLevelIndex)
            {
                case 1:
                    returnValue = WdOutlineLevel.wdOutlineLevel1;
                    break;
                case 2:
                    returnValue = WdOutlineLevel.wdOutlineLevel2;
                    break;
                case 3:
                    returnValue = WdOutlineLevel.wdOutlineLevel3;
                    break;
                case 4:
                    returnValue = WdOutlineLevel.wdOutlineLevel4;
                    break;
                case 5:
                    returnValue = WdOutlineLevel.wdOutlineLevel5;
                    break;
                case 6:
                    returnValue = WdOutlineLevel.wdOutlineLevel6;
                    break;
                case 7:
                    returnValue = WdOutlineLevel.wdOutlineLevel7;
                    break;
                case 8:
                    returnValue = WdOutlineLevel.wdOutlineLevel8;
                    break;
                case 9:
                    returnValue = WdOutlineLevel.wdOutlineLevel9;
                    break;
                default:
                    break;
            }

            return returnValue;
        }

        /// <summary>
        /// Brings the toolbar back if this window hid it when it loaded. This runs before
        /// base.OnClosed, which raises the Closed event, so the toolbar is restored before the
        /// window's Closed handler does its document work.
        /// </summary>
        protected override void OnClosed(EventArgs e)
        {
            if (this.wasParagraphNumberingToolbarManagerVisible)
            {
                ParagraphNumberingToolbarManager.Instance.RestoreWindowIfNecessary();
            }

            base.OnClosed(e);
        }

        /// <summary>
        /// Marks the selected scheme as changed, so the update path keeps these level edits rather
        /// than replacing the scheme with the firm version.
        /// </summary>
        private void MultiLevelButton_Changed(object sender, RoutedEventArgs e)
        {
            if (SelectedParagraphNumberingScheme != null)
            {
                SelectedParagraphNumberingScheme.Changed = true;
            }
        }


        /// <summary>
        /// Flips the flag through the property, which notifies bindings. The value is saved to the
        /// registry when the window closes.
        /// </summary>
        private void ToogleUnknown_Click(object sender, RoutedEventArgs e)
        {
            UnknownListsHidden = !UnknownListsHidden;
        }
    }
}
