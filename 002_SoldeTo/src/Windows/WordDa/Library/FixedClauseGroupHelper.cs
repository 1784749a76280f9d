using System.Collections.Generic;
using System.Linq;
using Microsoft.Office.Interop.Word;

namespace SoldeTo.Windows.WordDa.Library
{
  /// This class controls the behavior of a content control that sits around one or several ClauseGroups. 
  /// It fills a clause chosen from these ClauseGroups into the contentControl.
  public class FixedClauseGroupHelper
  {
    public class FixedClauseGroupReference
    {
      public string LibraryName { get; set; }
      public List<string> GroupNames { get; set; }
    }
    /// <summary>
    /// Helpers and parsed groups are cached per library name, so each library is fetched and parsed
    /// once for each instance of this class.
    /// </summary>
    public List<ClauseLibrary> ClauseLibraries { get; set; }
    public Dictionary<string, ClauseLibraryHelper> clauseLibraryHelpers = new Dictionary<string, ClauseLibraryHelper>();
    public Dictionary<string, List<ClauseGroup>> clauseGroups = new Dictionary<string, List<ClauseGroup>>();

    public FixedClauseGroupHelper()
    {
      this.ClauseLibraries = WordDaLibrary.FetchClauseLibraries();
    }
    /// <summary>
    /// Triggers the ClauseInsertionWindow for the referenced ClauseGroups and inserts
    /// the first of the SelectedClauses into the contentControl
    /// </summary>
    public void FillFixedClauseContentControl(ContentControl contentControl)
    {
      var contentControlReference = GetFixedClauseGroupReferences(contentControl);
      if (contentControlReference == null)
      {
        return;
      }
      ClauseLibraryHelper clauseLibraryHelper = null;
      if (!clauseLibraryHelpers.TryGetValue(contentControlReference.LibraryName, out clauseLibraryHelper))
      {
        var targetLibrary = ClauseLibraries.Where(x => x.FileName == contentControlReference.LibraryName).FirstOrDefault();
        if (targetLibrary == null)
        { return; }
        clauseLibraryHelper = new ClauseLibraryHelper(WordDaLibrary.FetchClauseLibraryAsXml(targetLibrary.Id));
        clauseLibraryHelpers.Add(contentControlReference.LibraryName, clauseLibraryHelper);
      }
      List<ClauseGroup> allClauseGroups;
      if (!clauseGroups.TryGetValue(contentControlReference.LibraryName, out allClauseGroups))
      {
        allClauseGroups = clauseLibraryHelper.GetAllClauseGroups();
        clauseGroups[contentControlReference.LibraryName] = allClauseGroups;
      }

      var insertionWindow = new VelvirenWordDaLibraryClauseInsertionWindow(clauseLibraryHelper.ClauseLibraryXml, false, null, false, contentControlReference.GroupNames);
      insertionWindow.ShowDialog();
      // Only the first selected clause is inserted. Cancelling leaves the control unchanged.
      var clauseToInsert = insertionWindow.SelectedClauses.FirstOrDefault();

      InsertClause(contentControl, clauseLibraryHelper, clauseToInsert, insertionWindow.Unformatted.IsChecked == true);
    }

    /// <summary>
    /// Inserts the clause chosen in the ClauseInsertionWindow into the contentControl; unformatted
    /// when the window's Unformatted box is checked.
    /// </summary>
    public void InsertClause(ContentControl contentControl, ClauseLibraryHelper clauseLibraryHelper, Clause clauseToInsert, bool unformatted)
    {
      if (clauseToInsert != null)
      {
        var xmlToInsert = clauseLibraryHelper.GetValidXmlDocument(clauseToInsert.XmlContent);
        // For unformatted insertion, the character formatting just before the control is copied,
        // then pasted onto the inserted clause so it matches the surrounding text.
        if (unformatted) // unformatted
        {
          Range cc = contentControl.Range;
          object o = WdCollapseDirection.wdCollapseStart;
          // The range is collapsed to the control's start and then widened one formatting run
          // backwards, so the copied format is that of the preceding text.
          cc.Collapse(ref o);
          o = WdUnits.wdCharacterFormatting;
          object i = -1;
          cc.MoveStart(ref o, ref i);
          o = WdUnits.wdCharacterFormatting;
          i = -1;
          cc.MoveEnd(ref o, ref i);
          cc.Select();
          Globals.ThisAddIn.Application.Selection.CopyFormat();
          SoldeTo.Common.General.DocumentUtils.InsertXMLWithoutExtraParagraphOriginal(contentControl, xmlToInsert);
          Range range = contentControl.Range;
          range.Select();
          // The paste replaces the clause's own character formatting across the whole control
          // range.
          Globals.ThisAddIn.Application.Selection.PasteFormat();
          o = WdCollapseDirection.wdCollapseEnd;
          // Collapsing to the end leaves the cursor after the inserted clause instead of keeping
          // the whole clause selected.
          range.Collapse(ref o);
          range.Select();
        }
        else // formatted
        {
          SoldeTo.Common.General.DocumentUtils.InsertXMLWithoutExtraParagraphOriginal(contentControl, xmlToInsert);
        }
      }
    }

    /// <summary>
    /// Creates a ClauseInsertionWindow for each loaded clause library
    /// and updates the active document through it.
    /// </summary>
    public void InsertQuestions()
    {
      foreach (var clauseLibraryHelper in clauseLibraryHelpers.Values)
      {
        WordDaLibrary.UpdateActiveDocument(clauseLibraryHelper.ClauseLibraryXml);
      }
    }

    /// <summary>
    /// Extracts a FixedClauseGroupReference from a contentControl title attribute
    /// </summary>
    public static FixedClauseGroupReference GetFixedClauseGroupReferences(ContentControl cc)
    {
      // The title has the form "FCLibrary~Name" followed by one or more "FCGroup~Name" parts.
      // Empty pieces are dropped, so a title without any group gives fewer than two parts and
      // null.
      var titleSplit = cc.Title.Split(new string[] { "FCLibrary~", "FCGroup~" }, System.StringSplitOptions.RemoveEmptyEntries);
      if (titleSplit.Length < 2)
      { return null; }

      var libraryName = titleSplit[0];
      var groupNames = new List<string>();
      for (int i = 1; i < titleSplit.Length; i++)
      {
        groupNames.Add(titleSplit[i]);
      }

      return new FixedClauseGroupReference() { LibraryName = libraryName, GroupNames = groupNames };
    }

  }

}
