/*
 * Shows a loading window while the wrapper lives and can switch to a wait cursor, so a using block
 * covers the work. Dispose closes the window and puts back the cursor.
 */
namespace SoldeTo.Windows.ParagraphNumbering.Util
{
    using System.Windows;
    using System.Windows.Input;

    public class LoadingWindowWrapper : System.IDisposable
    {
        public LoadingWindowWrapper(bool takeControl = true, Window owner = null)
        {
            this.loadingWindow = new LoadingWindow();
            if (owner != null)
            {
                // An owned window does not need to be topmost to stay above its owner.
                this.loadingWindow.Topmost = false;
                this.loadingWindow.Show(owner);
            }
            else
            {
                this.loadingWindow.Show();    
            }

            // Remembered so that Dispose only resets a cursor this wrapper changed.
            this.changeCursor = takeControl;

            if (takeControl)
            {
                Mouse.OverrideCursor = Cursors.Wait;
            }
        }

        public void Dispose()
        {
            // Later calls return at once, so the window is closed only once.
            if (this.isDisposed)
            {
                return;
            }

            this.loadingWindow.Close();

            if (this.changeCursor)
            {
                Mouse.OverrideCursor = Cursors.Arrow;
            }

            this.isDisposed = true;
        }

        bool isDisposed = false;
        LoadingWindow loadingWindow = null;
        bool changeCursor = true;
    }
}
