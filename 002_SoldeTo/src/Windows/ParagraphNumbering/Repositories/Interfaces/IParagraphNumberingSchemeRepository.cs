/*
 * Internal repository for paragraph numbering schemes; Store reports its outcome as a bool, and
 * RetrieveAll returns a list.
 */
using System.Collections.Generic;

namespace SoldeTo.Windows.ParagraphNumbering.Repositories.Interfaces
{
    internal interface IParagraphNumberingSchemeRepository
    {
        bool Store(ParagraphNumberingScheme paragraphNumberingScheme);
        List<ParagraphNumberingScheme> RetrieveAll();
    }
}
