/*
 * Plain data with no logic: a three-way choice of which styles to show, plus flags and an integer
 * pair.
 */
using System.Collections.Generic;

namespace SoldeTo
{
    public enum ShowStylesEnum
    {
        All,
        Defined,
        Undefined
    }

    public class RunInHeadingsFilter
    {
        public ShowStylesEnum ShowStyles { get; set; }
        public bool NumberedStyles { get; set; }
        public bool AllLevels { get; set; }
        /// <summary>
        /// Nothing here checks the order of Key and Value.
        /// </summary>
        public KeyValuePair<int, int> LevelsRange { get; set; }
        public bool BodyTextStyles { get; set; }
    }
}
