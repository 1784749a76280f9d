namespace SoldeTo.Windows.ParagraphNumbering.Interfaces
{
    //Apply this interface only if it is possible to select/deselect/change 
    //data in the ParagraphNumberingUserControl
    internal interface MainAdvancedOptionsInterface
    {
        /// <summary>
        /// The scheme and level currently chosen in the numbering control.
        /// </summary>
        ParagraphNumberingScheme SelectedParagraphNumberingScheme { get; set; }
        ParagraphNumberingLevel SelectedParagraphNumberingLevel { get; set; }
    }
}
