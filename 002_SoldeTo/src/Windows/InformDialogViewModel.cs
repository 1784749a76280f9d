/*
 * Exposes a settable observable collection of authors, which the empty constructor leaves null.
 */
using SoldeTo.Common.DTOs;
using System.Collections.ObjectModel;

namespace SoldeTo.Windows
{
    public class InformDialogViewModel
    {
        public ObservableCollection<AuthorDTO> Authors { get; set; }

        public InformDialogViewModel()
        {
        }
    }
}
