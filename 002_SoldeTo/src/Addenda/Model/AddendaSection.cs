/*
 * Pairs an addendum's name with its Word section.
 */
using Word = Microsoft.Office.Interop.Word;

namespace SoldeTo.Addenda.Model
{
    public class AddendaSection
    {
        public string Name { get; set; }

        public Word.Section Section { get; set; }
    }
}
