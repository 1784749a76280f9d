// Stands in for the Windows API Code Pack's CommonOpenFileDialog (Microsoft.WindowsAPICodePack.Dialogs): a folder or
// file picker over the Windows Forms dialogs; FileName holds the chosen folder or file.
using System.Windows.Forms;

namespace Microsoft.WindowsAPICodePack.Dialogs
{
    public enum CommonFileDialogResult { None = 0, Ok = 1, Cancel = 2 }

    public class CommonOpenFileDialog
    {
        public bool IsFolderPicker { get; set; }
        public string FileName { get; private set; }

        public CommonFileDialogResult ShowDialog()
        {
            if (IsFolderPicker)
            {
                using (var dialog = new FolderBrowserDialog())
                {
                    if (dialog.ShowDialog() != DialogResult.OK) return CommonFileDialogResult.Cancel;
                    FileName = dialog.SelectedPath;
                }
            }
            else
            {
                using (var dialog = new OpenFileDialog())
                {
                    if (dialog.ShowDialog() != DialogResult.OK) return CommonFileDialogResult.Cancel;
                    FileName = dialog.FileName;
                }
            }
            return CommonFileDialogResult.Ok;
        }
    }
}
