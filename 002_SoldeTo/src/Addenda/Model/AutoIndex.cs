/*
 * Maps names to integer indexes through a string indexer. Reading a name that is not stored gives
 * 1, and writing a new name adds an entry for it.
 */
using System.Collections.Generic;

namespace SoldeTo.Addenda.Model
{
    public class AutoIndex
    {
        private List<AutoIndexItem> AutoIndexItems = new List<AutoIndexItem>();

        public int this[string item]
        {
            get {
                foreach (AutoIndexItem sc in AutoIndexItems)
                {
                    if (item == sc.Name)
                    {
                        return sc.Index;
                    }
                }
                // This is the default for unknown names, so reading "Exhibit" before it has been
                // set gives 1.
                return 1;

            }
            set
            {
                foreach (AutoIndexItem sc in AutoIndexItems)
                {
                    if (item == sc.Name)
                    {
                        sc.Index = value;    
                        return;
                    }
                }

                // A new entry is added only when no entry matched, so each name appears at most
                // once.
                AutoIndexItems.Add(new AutoIndexItem { Name = item, Index = value });
            }
        }

    }
    
}
