/*
 * Holds an on/off flag and a style name as two independent, publicly settable properties.
 */
namespace SoldeTo
{
    public class StyleForTOC
    {
        public bool Use { get; set; }
        public string StyleName { get; set; }
    }
}
