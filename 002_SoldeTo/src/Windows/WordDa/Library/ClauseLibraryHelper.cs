/*
 * Reads one clause library, a Word document XML whose body holds content controls, into a tree of
 * clause groups, and builds standalone documents around single clauses. GetAllClauseGroups walks
 * the content controls in document order: group controls open a new group, and clause controls
 * join the most recently opened group along with their content XML. ParseGroupLevels then nests
 * that flat list by level. GetValidXmlDocument puts one clause's XML in place of the library's
 * body, using body offsets that are found once and cached.
 */
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Xml.Linq;
using System;
using System.Text.RegularExpressions;

namespace SoldeTo.Windows.WordDa.Library
{
  /// <summary>
  /// Helper class to parse a single ClauseLibrary 
  /// </summary>
  public class ClauseLibraryHelper
  {
    public const string BODY_TAG = "body";
    public string ClauseLibraryXml { get; private set; }
    private int bodyStartIndex;
    public int BodyStartIndex
    {
      get
      {
        // 0 means the offset is not yet computed. A found tag always gives at least 8, so a real
        // value is never taken for that marker. Example: if "<w:body>" starts at offset 120, the
        // result is 128, the first character of the body content.
        if (bodyStartIndex == 0)
        {
          bodyStartIndex = this.ClauseLibraryXml.IndexOf("<w:body>") + ("<w:body>".Length);
        }
        return bodyStartIndex;
      }
    }
    private int bodyEndIndex;
    public int BodyEndIndex
    {
      get
      {
        // Cached the same way as BodyStartIndex. The offset points at the "<" of the closing tag,
        // so the body ends just before it.
        if (bodyEndIndex == 0)
        {
          bodyEndIndex = this.ClauseLibraryXml.IndexOf("</w:body>");
        }
        return bodyEndIndex;
      }
    }
    public ClauseLibraryHelper(string xml)
    {
      this.ClauseLibraryXml = xml;
    }

    /// <summary>
    /// A clause belongs to whichever group control came before it in the document, and a clause
    /// found before any group is dropped. Descendants also reaches controls nested inside other
    /// controls.
    /// </summary>
    public List<ClauseGroup> GetAllClauseGroups()
    {
      var clauseGroups = new List<ClauseGroup>();
      var xDocument = XDocument.Parse(ClauseLibraryXml);
      var clauseLibraryContents = xDocument.Descendants(WordDaLibrary.wordNamespace + "sdt");
      foreach (var clauseLibraryContent in clauseLibraryContents)
      {

        var elements = GetGroupOrClauseElements(clauseLibraryContent);

        foreach (var element in elements)
        {
          string tag = GetAttributeValue(element.Elements(WordDaLibrary.wordNamespace + "alias").FirstOrDefault(), WordDaLibrary.wordNamespace + "val");

          // The title is everything after the first colon; for example, alias "Group:Payment
          // Terms" gives "Payment Terms". An alias without a colon is skipped whatever its prefix.
          int tagTitlePos = tag.IndexOf(":");
          if (tagTitlePos != -1)
          {
            string title = tag.Substring(tagTitlePos + 1);
            if (tag.StartsWith("Group"))
            {
              int level = 1;
              // The level is the first digit in the val of the first pStyle anywhere inside this
              // control, so "Heading2" gives 2. With no pStyle or no digit it stays 1, because the
              // empty match fails TryParse.
              var pStyle = clauseLibraryContent.Descendants(WordDaLibrary.wordNamespace + "pStyle").FirstOrDefault();
              if (pStyle != null)
              {
                if (int.TryParse(Regex.Match(GetAttributeValue(pStyle, WordDaLibrary.wordNamespace + "val"), @"\d").Value, out int levelResult))
                {
                  level = levelResult;
                }
              }
              clauseGroups.Add(new ClauseGroup(title.Trim(), level));
            }
            else if (tag.StartsWith("Citation"))
            {
              var lastGroup = clauseGroups.LastOrDefault();
              if (lastGroup != null)
              {
                lastGroup.Clauses.Add(new Clause(title.Trim(), GetClauseXmlContent(clauseLibraryContent)));
              }
            }
          }

        }

      }

      return ParseGroupLevels(clauseGroups);
    }

    /// <summary>
    /// Keeps the sdtPr children whose tag val is exactly LX-WORDDA-CITATION and whose alias has a
    /// val. Groups and clauses both carry this tag and are told apart only by the alias prefix.
    /// </summary>
    private List<XElement> GetGroupOrClauseElements(XElement parentElement)
    {
      var tagElements = new List<XElement>();
      foreach (var sdtPr in parentElement.Elements(WordDaLibrary.wordNamespace + "sdtPr"))
      {
        XElement tagElement = sdtPr.Elements(WordDaLibrary.wordNamespace + "tag").FirstOrDefault();
        XElement aliasElement = sdtPr.Elements(WordDaLibrary.wordNamespace + "alias").FirstOrDefault();
        if (tagElement != null && aliasElement != null)
        {
          var tagValue = GetAttributeValue(tagElement, WordDaLibrary.wordNamespace + "val");
          var aliasValue = GetAttributeValue(aliasElement, WordDaLibrary.wordNamespace + "val");
          if (tagValue != null && aliasValue != null && tagValue == "LX-WORDDA-CITATION")
          {
            tagElements.Add(sdtPr);
          }
        }
      }
      return tagElements;
    }

    /// <summary>
    /// Extracts the sdtContent inner xml into a string,
    /// also checks to see if the citation is surrounded by bookmarks and sets the displaceByXml as appropriate
    /// </summary>
    private string GetClauseXmlContent(XElement clauseElement)
    {
      var sb = new StringBuilder();
      var sdtContent = clauseElement.Elements(WordDaLibrary.wordNamespace + "sdtContent").FirstOrDefault();
      if (sdtContent == null)
      { return string.Empty; }
      // This edits the parsed XDocument tree, not ClauseLibraryXml, so the string later used by
      // GetValidXmlDocument keeps its original attributes.
      RemoveDispacedByForSurroundingBookmarks(sdtContent);
      foreach (var element in sdtContent.Elements())
      {
        // Only child elements are copied, each with its outer tags; bare text nodes directly under
        // sdtContent are left out.
        sb.Append(element.ToString());
      }
      string xmlContent = sb.ToString();
      // sometimes the clause consists of one character or text and the namespace isnt applied except for an initial <w:p> 
      if (xmlContent.IndexOf("<w:p") == -1)
      {
        xmlContent = $"<w:p xmlns:w=\"{WordDaLibrary.wordNamespace}\">{xmlContent}</w:p>";
      }
      // When the control sits between a bookmarkStart and a bookmarkEnd with the same id, those
      // two siblings are written around the content, without their displacedByCustomXml attribute,
      // so the bookmark goes with the clause.
      if (IsSurroundedByBookmark(clauseElement))
      {
        ((XElement)clauseElement.PreviousNode).Attribute(WordDaLibrary.wordNamespace + "displacedByCustomXml")?.Remove();
        ((XElement)clauseElement.NextNode).Attribute(WordDaLibrary.wordNamespace + "displacedByCustomXml")?.Remove();
        return clauseElement.PreviousNode.ToString()
        + xmlContent
        + clauseElement.NextNode.ToString();
      }
      return xmlContent;
    }

    /// <summary>
    /// Takes the unbroken run of bookmarkStart elements at the front of the content, keyed by id,
    /// then walks the unbroken run of bookmarkEnd elements back from the end. Where ids match, the
    /// start loses displacedByCustomXml only if it is "prev" and the end only if it is "next".
    /// Either scan stops at the first element of another kind, and a repeated start id keeps the
    /// later element.
    /// </summary>
    private void RemoveDispacedByForSurroundingBookmarks(XElement contentElement)
    {
      List<XElement> elements = contentElement.Elements().ToList();
      Dictionary<string, XElement> bookmarkStartDict = new Dictionary<string, XElement>();

      // collect leading bookmarkStart elements
      for (int i = 0; i < elements.Count; i++)
      {
        if (elements[i].Name != (WordDaLibrary.wordNamespace + "bookmarkStart"))
        { break; }

        string bookmarkId = elements[i].Attribute(WordDaLibrary.wordNamespace + "id")?.Value;
        bookmarkStartDict[bookmarkId] = elements[i];
      }

      // collect matching bookmarkEnd and update displacedByCustom
      for (int i = elements.Count - 1; i >= 0; i--)
      {
        if (elements[i].Name != (WordDaLibrary.wordNamespace + "bookmarkEnd"))
        { break; }

        string bookmarkId = elements[i].Attribute(WordDaLibrary.wordNamespace + "id")?.Value;

        if (bookmarkStartDict.TryGetValue(bookmarkId, out XElement bookmarkStartTag))
        {

          if (bookmarkStartTag.Attribute(WordDaLibrary.wordNamespace + "displacedByCustomXml")?.Value == "prev")
          {
            bookmarkStartTag.Attribute(WordDaLibrary.wordNamespace + "displacedByCustomXml").Remove();
          }

          if (elements[i].Attribute(WordDaLibrary.wordNamespace + "displacedByCustomXml")?.Value == "next")
          {
            elements[i].Attribute(WordDaLibrary.wordNamespace + "displacedByCustomXml").Remove();
          }
        }
      }
    }

    /// <summary>
    /// Checks to see if a citation has bookmarks as prev and next
    /// and have the same id
    /// </summary>
    private bool IsSurroundedByBookmark(XElement clauseElement)
    {

      if (((XElement)clauseElement.PreviousNode)?.Name == (WordDaLibrary.wordNamespace + "bookmarkStart"))
      {
        var startId = ((XElement)clauseElement.PreviousNode)?.Attribute(WordDaLibrary.wordNamespace + "id")?.Value;
        if (((XElement)clauseElement.NextNode)?.Name == (WordDaLibrary.wordNamespace + "bookmarkEnd"))
        {
          var endId = ((XElement)clauseElement.NextNode)?.Attribute(WordDaLibrary.wordNamespace + "id")?.Value;
          if (startId == endId)
          {
            return true;
          }
        }
      }
      return false;
    }

    /// <summary>
    /// Example: with BodyStartIndex 128 and BodyEndIndex 5000, the result is characters 0 to 127,
    /// then xmlContent, then everything from offset 5000 on; the library's own body content is
    /// dropped.
    /// </summary>
    public string GetValidXmlDocument(string xmlContent)
    {
      // Keeps everything up to and including "<w:body>", then the clause, then the text from
      // "</w:body>" onwards.
      return ClauseLibraryXml.Substring(0, BodyStartIndex) + xmlContent + ClauseLibraryXml.Substring(BodyEndIndex);
    }

    public static string GetAttributeValue(XElement element, XName attribute)
    {
      // A missing attribute gives null; element itself must not be null.
      return element.Attribute(attribute)?.Value;
    }


    /// <summary>
    /// Changes each group in place. A group with no parent found becomes a root with Level reset to
    /// 1; otherwise it joins the parent's NestedClauseGroups with Level set to one more than the
    /// parent's. Example with raw levels 1, 3, 2, 1 for A, B, C, D: A is a root, B goes under A at
    /// level 2, C also goes under A at level 2, and D becomes a second root. A null input gives an
    /// empty list.
    /// </summary>
    public List<ClauseGroup> ParseGroupLevels(List<ClauseGroup> input)
    {
      var groups = new List<ClauseGroup>();
      if (input != null)
        foreach (var clauseGroup in input)
        {
          var lastGroup = FindLastClauseGroupWithSmallerLevel(groups, clauseGroup.Level);

          if (lastGroup == null)
          {
            clauseGroup.Level = 1;
            groups.Add(clauseGroup);
          }
          else
          {
            if (lastGroup.NestedClauseGroups == null)
            {
              lastGroup.NestedClauseGroups = new List<ClauseGroup>();
            }
            clauseGroup.Level = lastGroup.Level + 1;
            lastGroup.NestedClauseGroups.Add(clauseGroup);
          }

        }
      return groups;
    }


    /// <summary>
    /// Looks only at the last group of each list. If that group is exactly one level below the
    /// wanted level, it is the parent. If it is further below, the search goes into its nested
    /// groups and falls back to the group itself when nothing deeper fits. Otherwise, and for an
    /// empty or null list, the result is null.
    /// </summary>
    private ClauseGroup FindLastClauseGroupWithSmallerLevel(List<ClauseGroup> input, int level)
    {
      ClauseGroup possibleTarget = null;
      if (input != null)
      {
        ClauseGroup lastGroup = input.LastOrDefault();
        if (lastGroup != null)
        {
          if (lastGroup.Level < level - 1)
          {
            return lastGroup.NestedClauseGroups == null ? lastGroup : (FindLastClauseGroupWithSmallerLevel(lastGroup.NestedClauseGroups, level) ?? lastGroup);
          }
          else if (lastGroup.Level == (level - 1))
          {
            return lastGroup;
          }
          else
          {
            return null;
          }
        }

      }
      return possibleTarget;
    }



    /// <summary>
    /// Checks only the direct children of the first body element, by local name alone. A null
    /// string gives false, and XML without any body element makes First throw.
    /// </summary>
    public static bool HasDocumentContentControlDirectlyInBody(string xml)
    {
      if (xml != null)
      {
        var xDocument = XDocument.Parse(xml);
        var body = xDocument.Descendants(WordDaLibrary.wordNamespace + BODY_TAG).First();
        foreach (var element in body.Elements())
        {
          if (element.Name.LocalName == "sdt") return true;
        }
      }
      return false;
    }

  }
}
