using System.Collections.Generic;
using System.Linq;

namespace SoldeTo.Pagination
{
    /// <summary>
    /// For each switch type, whether each of the nine TOC levels has it on. The indexer takes
    /// levels 1-9; Switches holds the same flags with level 1 at index 0.
    /// </summary>
    public class TocStyleSwitches
    {
        public Dictionary<TocStyleSwitchType, bool[]> Switches { get; } = new Dictionary<TocStyleSwitchType, bool[]>();

        public TocStyleSwitches()
        {
            foreach (TocStyleSwitchType type in System.Enum.GetValues(typeof(TocStyleSwitchType)))
            {
                Switches[type] = new bool[9];
            }
        }

        public bool this[TocStyleSwitchType type, int level]
        {
            get => Switches[type][level - 1];
            set => Switches[type][level - 1] = value;
        }

        public TocStyleSwitches Clone()
        {
            var copy = new TocStyleSwitches();
            foreach (var pair in Switches)
            {
                copy.Switches[pair.Key] = pair.Value.ToArray();
            }
            return copy;
        }
    }
}
