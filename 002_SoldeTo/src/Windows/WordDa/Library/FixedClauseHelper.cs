/*
 * Fills a Word content control with the single clause its title names. The title is split into a
 * library file name, a path of group ids, a clause name and an unformatted flag. Each library's
 * XML and its parsed group tree are loaded once per library name and kept in the two dictionaries
 * for later calls. The clause is found by walking the group path, wrapped into a full document and
 * inserted into the control, either as it is or with the formatting found just before the control.
 * InsertQuestions then sends each cached library to the active document.
 */
using System.Collections.Generic;
using System.Linq;
using Microsoft.Office.Interop.Word;

namespace SoldeTo.Windows.WordDa.Library
{
  /// This class controls the behavior of a content control that refers to a single fixed clause. 
  /// It fills that clause into the contentControl.
  public class FixedClauseHelper
  {
    public class FixedClauseReference
    {
      public string LibraryName { get; set; }
      public List<string> GroupNames { get; set; }
      public string ClauseName { get; set; }
      public bool Unformatted { get; set; }
    }
    public List<ClauseLibrary> ClauseLibraries { get; set; }
    /// <summary>
    /// Both caches are keyed by the library FileName taken from the title, so each library is
    /// fetched and parsed at most once per instance.
    /// </summary>
    public Dictionary<string, ClauseLibraryHelper> clauseLibraryHelpers = new Dictionary<string, ClauseLibraryHelper>();
    public Dictionary<string, List<ClauseGroup>> clauseGroups = new Dictionary<string, List<ClauseGroup>>();

    public FixedClauseHelper()
    {
      this.ClauseLibraries = WordDaLibrary.FetchClauseLibraries();
    }
    /// <summary>
    /// Looks up the clause referenced by the contentControl title
    /// and inserts it into the contentControl
    /// </summary>
    public void FillFixedClauseContentControl(ContentControl contentControl)
    {
      var contentControlReference = GetFixedClauseReferences(contentControl);
      if (contentControlReference == null)
      {
        return;
      }
      ClauseLibraryHelper clauseLibraryHelper = null;
      // A library name not found in ClauseLibraries ends the call without inserting anything.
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

      Clause clauseToInsert = null;
      // Each group name but the last picks a group by Id in the current list and moves into its
      // nested groups; the last name picks a group and then its clause by Name. Example: path G1,
      // G2 with clause X takes G1's nested groups, picks G2 there and returns its clause X. Any
      // missing step gives null, and nothing is inserted.
      var currentArray = allClauseGroups;
      for (int i = 0; i < contentControlReference.GroupNames.Count; i++)
      {
        if (i == contentControlReference.GroupNames.Count - 1)
        {
          clauseToInsert = currentArray?.Where(x => x.Id == contentControlReference.GroupNames[i])?.FirstOrDefault()?.Clauses?.Where(x => x.Name == contentControlReference.ClauseName)?.FirstOrDefault();
        }
        else
        {
          currentArray = currentArray?.Where(x => x.Id == contentControlReference.GroupNames[i])?.FirstOrDefault()?.NestedClauseGroups?.ToList();
        }
      }
      if (clauseToInsert != null)
      {
        var xmlToInsert = clauseLibraryHelper.GetValidXmlDocument(clauseToInsert.XmlContent);
        if (contentControlReference.Unformatted == true) // unformatted
        {
          // Both ends of the collapsed range at the control's start are moved back by one
          // character-formatting unit, and the range is selected so that CopyFormat takes the
          // formatting just before the control. After insertion, PasteFormat applies that
          // formatting to the whole control, and the selection is collapsed to its end.
          Range cc = contentControl.Range;
          object o = WdCollapseDirection.wdCollapseStart;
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
          Globals.ThisAddIn.Application.Selection.PasteFormat();
          o = WdCollapseDirection.wdCollapseEnd;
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
      // Only libraries loaded by earlier FillFixedClauseContentControl calls on this instance are
      // included.
      foreach (var clauseLibraryHelper in clauseLibraryHelpers.Values)
      {
        WordDaLibrary.UpdateActiveDocument(clauseLibraryHelper.ClauseLibraryXml);
      }
    }

    /// <summary>
    /// Extracts a FixedClauseReference from a contentControl title attribute
    /// </summary>
    public static FixedClauseReference GetFixedClauseReferences(ContentControl cc)
    {
      // The markers are removed, and the position of each part alone decides its role. Example:
      // "FCLibrary~ContractsFCGroup~G1FCGroup~G2FCClause~XFCUnformatted~1" splits into Contracts,
      // G1, G2, X, 1: library Contracts, groups G1 and G2, clause X, unformatted. Having at least
      // four parts guarantees one group name. A last part that is not an integer gives null, and
      // any integer other than 1 means formatted.
      var titleSplit = cc.Title.Split(new string[] { "FCLibrary~", "FCGroup~", "FCClause~", "FCUnformatted~" }, System.StringSplitOptions.RemoveEmptyEntries);
      if (titleSplit.Length < 4)
      { return null; }

      var libraryName = titleSplit[0];
      var groupNames = new List<string>();
      for (int i = 1; i < titleSplit.Length - 2; i++)
      {
        groupNames.Add(titleSplit[i]);
      }
      var clauseName = titleSplit[titleSplit.Length - 2];
      if (int.TryParse(titleSplit[titleSplit.Length - 1], out int unformattedResult))
      {
        var unformatted = unformattedResult == 1 ? true : false;
        return new FixedClauseReference() { LibraryName = libraryName, GroupNames = groupNames, ClauseName = clauseName, Unformatted = unformatted };
      }
      return null;
    }
  }
}
