using System.Collections.Generic;
using System.Linq;
using SoldeTo.Common;

namespace SoldeTo.Pagination
{
    /// <summary>
    /// The table-of-contents dialog's settings as one short string, kept in the Tag of the TOC's
    /// title control: values separated by ';', flags as 0/1, per-level flags as one character a level, tab leaders comma-separated.
    /// A string from fewer fields restores what it has and leaves the rest as they were.
    /// </summary>
    public class TOCSerializer
    {
        public bool SameTabLeader { get; set; }
        public List<int> TabLeaders { get; set; } = new List<int>();
        public List<bool> IncludePageNumber { get; set; } = new List<bool>();
        public int OutlineLevels { get; set; }
        public bool PreserLineBreaks { get; set; }
        public bool ExcludeSectionBreaks { get; set; }
        public bool AddendaTable { get; set; }
        public bool IncludePageNumberingFirstPage { get; set; }
        public bool RunInHeadings { get; set; }
        public int LineSpacing { get; set; }
        public bool LeftAlignment { get; set; }
        public bool CenterAlignment { get; set; }
        public bool TwoColumn { get; set; }
        public bool Toc1Centered { get; set; }
        public bool NoSpaceBetweenEntriesOfSameLevel { get; set; }
        public List<bool> Bold { get; set; } = new List<bool>();
        public List<bool> AllCaps { get; set; } = new List<bool>();
        public List<bool> SpaceAfter12 { get; set; } = new List<bool>();
        public List<bool> SpaceBefore12 { get; set; } = new List<bool>();
        public int AfterEachLevel { get; set; }
        public int BeforeEachLevel { get; set; }
        public int RightTab { get; set; }
        public TOCPageNumbering PageNumbering { get; set; }

        public string Serialize()
        {
            return string.Join(";", new[]
            {
                Flag(SameTabLeader), string.Join(",", TabLeaders), Flags(IncludePageNumber), OutlineLevels.ToString(),
                Flag(PreserLineBreaks), Flag(ExcludeSectionBreaks), Flag(AddendaTable), Flag(IncludePageNumberingFirstPage),
                Flag(RunInHeadings), LineSpacing.ToString(), Flag(LeftAlignment), Flag(CenterAlignment), Flag(TwoColumn),
                Flag(Toc1Centered), Flag(NoSpaceBetweenEntriesOfSameLevel), Flags(Bold), Flags(AllCaps), Flags(SpaceAfter12),
                Flags(SpaceBefore12), AfterEachLevel.ToString(), BeforeEachLevel.ToString(), RightTab.ToString(),
                ((int)PageNumbering).ToString()
            });
        }

        public void Deserialize(string data)
        {
            string[] v = data.Split(';');
            int n = v.Length;
            if (n > 0) SameTabLeader = v[0] == "1";
            if (n > 1) TabLeaders = v[1].Split(',').Select(int.Parse).ToList();
            if (n > 2) IncludePageNumber = ToFlags(v[2]);
            if (n > 3) OutlineLevels = int.Parse(v[3]);
            if (n > 4) PreserLineBreaks = v[4] == "1";
            if (n > 5) ExcludeSectionBreaks = v[5] == "1";
            if (n > 6) AddendaTable = v[6] == "1";
            if (n > 7) IncludePageNumberingFirstPage = v[7] == "1";
            if (n > 8) RunInHeadings = v[8] == "1";
            if (n > 9) LineSpacing = int.Parse(v[9]);
            if (n > 10) LeftAlignment = v[10] == "1";
            if (n > 11) CenterAlignment = v[11] == "1";
            if (n > 12) TwoColumn = v[12] == "1";
            if (n > 13) Toc1Centered = v[13] == "1";
            if (n > 14) NoSpaceBetweenEntriesOfSameLevel = v[14] == "1";
            if (n > 15) Bold = ToFlags(v[15]);
            if (n > 16) AllCaps = ToFlags(v[16]);
            if (n > 17) SpaceAfter12 = ToFlags(v[17]);
            if (n > 18) SpaceBefore12 = ToFlags(v[18]);
            if (n > 19) AfterEachLevel = int.Parse(v[19]);
            if (n > 20) BeforeEachLevel = int.Parse(v[20]);
            if (n > 21) RightTab = int.Parse(v[21]);
            if (n > 22) PageNumbering = (TOCPageNumbering)int.Parse(v[22]);
        }

        private static string Flag(bool value) => value ? "1" : "0";
        private static string Flags(List<bool> values) => string.Concat(values.Select(Flag));
        private static List<bool> ToFlags(string value) => value.Select(c => c == '1').ToList();
    }
}
