/*
 * Contract for a task-pane data form tied to a Word Range selection and a WPF Panel parent. It
 * exposes field-found flags and a control count, field ordering, and answer loading from an
 * optional PaneDTO. It also covers an OK handler, an author list and custom-field updates.
 */
using SoldeTo.Common.DTOs;
using Microsoft.Office.Interop.Word;
using System.Collections.ObjectModel;
using System.Windows.Controls;

namespace SoldeTo.TaskPaneControls.WordDa
{
    public interface IRefreshData
    {
        Range Selection { get; set; }
        void OKHandler();
        bool AnyFieldFound { get; set; }

        int ControlsFound { get; }

        bool OfficeLocationFound { get; set; }

        Panel ParentControl { get; }

        void OrderFields();

        bool ShowingQuestions { get; }

        void LoadAnswers(PaneDTO faxDTO = null, bool fromDS = false);

        bool JustCreated { get; set; }

        bool HasAuthorRepeatBlock { get; set; }

        ObservableCollection<AuthorDTO> Authors { get; set; }

        void UpdateCustomFields();
    }
}
