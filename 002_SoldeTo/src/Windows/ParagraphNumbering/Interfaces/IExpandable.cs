/*
 * Expandable item with an IsExpanded flag and a SetGeneralIsExpanded method.
 */
namespace SoldeTo.Windows.ParagraphNumbering.Interfaces
{
    public interface IExpandable
    {
        bool IsExpanded { get; set; }
        void SetGeneralIsExpanded(bool value);
    }
}
