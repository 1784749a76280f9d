// Stands in for Word's tab stops (Microsoft.Office.Interop.Word): a paragraph's custom tabs, held on its
// paragraph mark like its other paragraph settings.
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace Microsoft.Office.Interop.Word
{
    public enum WdTabAlignment { wdAlignTabLeft = 0, wdAlignTabCenter = 1, wdAlignTabRight = 2, wdAlignTabDecimal = 3, wdAlignTabBar = 4 }
    public enum WdTabLeader { wdTabLeaderSpaces = 0, wdTabLeaderDots = 1, wdTabLeaderDashes = 2, wdTabLeaderLines = 3 }
    public enum WdAlignmentTabAlignment { wdLeft = 0, wdCenter = 1, wdRight = 2 }

    public class TabStops : IEnumerable
    {
        internal readonly List<TabStop> Items = new List<TabStop>();
        internal TabStops(IEnumerable<TabStop> tabs = null) { if (tabs != null) Items.AddRange(tabs.Select(t => new TabStop { Position = t.Position, Alignment = t.Alignment, Leader = t.Leader })); }

        public int Count => Items.Count;
        /// <summary>
        /// An Index outside 1 to Count throws ArgumentOutOfRangeException from ElementAt here,
        /// where Word raises a COMException.
        /// </summary>
        public TabStop this[int Index] => Items.OrderBy(t => t.Position).ElementAt(Index - 1);

        public TabStop Add(float Position, object Alignment = null, object Leader = null)
        {
            Items.RemoveAll(t => t.Position == Position);
            var tab = new TabStop { Position = Position, Alignment = Opt.Get(Alignment, WdTabAlignment.wdAlignTabLeft), Leader = Opt.Get(Leader, WdTabLeader.wdTabLeaderSpaces) };
            Items.Add(tab);
            return tab;
        }

        public void ClearAll() => Items.Clear();
        public IEnumerator GetEnumerator() => Items.OrderBy(t => t.Position).GetEnumerator();
    }

    public class TabStop
    {
        public float Position { get; set; }
        public WdTabAlignment Alignment { get; set; }
        public WdTabLeader Leader { get; set; }
    }
}
