using System.Collections.Generic;

namespace SoldeTo.Util
{
    /// <summary>
    /// A class for deserializing the taskpane order json file
    /// </summary>
    public class FieldOrder
    {
        /// <summary>
        /// The order of the entries sets the order in which panels are placed.
        /// </summary>
        public List<FieldItem> Lists { get; set; }
    }
}
