/*
 * Three modes valued 0 to 2 plus None at -1, so the default value 0 is ManualOnly rather than
 * None; three aliases repeat those values.
 */
namespace SoldeTo.Common.Models
{
    public enum AddendaConfigurationEnum
    {
        None = -1,
        ManualOnly = 0,
        CurrentParagraph = 1,
        PrecedingParagraph = 2,
        SelectionNotInNumericParagraph = ManualOnly,
        SelectionInNumericParagraph = CurrentParagraph,
        SelectionNotInNumericParagraphWithNumericParagraphPreceding = PrecedingParagraph
    }
}
