/*
 * Holds toolbar-style entries pairing a button ID, label and style name; CustomStyleSeparator
 * declares no members, so only its type marks an entry.
 */
namespace SoldeTo.Util {
    public class CustomStyle : ICustomStyle
    {
        public string ButtonID { get; set; }
        public string Label { get; set; }
        public string StyleName { get; set; }
        
        /// <summary>
        /// Arguments come in the order ID, style name, label, which differs from the property
        /// order.
        /// </summary>
        public CustomStyle(string buttonID, string styleName, string label)
        {
            ButtonID = buttonID;
            Label = label;
            StyleName = styleName;
        }
    }

    public class CustomStyleSeparator : ICustomStyle{}
}
