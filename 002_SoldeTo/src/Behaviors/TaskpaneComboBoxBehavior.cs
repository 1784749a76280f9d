/*
 * Runs a nested WPF message loop for as long as an attached ComboBox's list is open: opening the
 * list posts a callback that pushes a dispatcher frame, and closing the list ends that frame so
 * the callback returns.
 */
using System.Windows.Controls;
using System.Windows.Threading;

using Microsoft.Xaml.Behaviors;



namespace SoldeTo.Behaviors
{
    public class TaskpaneComboBoxBehavior : Behavior<ComboBox>
    {
        private DispatcherFrame dispatcherFrame;

        public object DispatcherOperationBegin(object arg)
        {
            // The null check keeps a second opening, before any closing, from nesting another
            // frame.
            if (dispatcherFrame == null)
            {
                dispatcherFrame = new DispatcherFrame();
                // PushFrame blocks here, pumping messages, until OnDropDownClosed sets Continue to
                // false.
                Dispatcher.PushFrame(dispatcherFrame);
            }
            return null;
        }

        protected override void OnAttached()
        {
            base.OnAttached();
            this.AssociatedObject.DropDownOpened += OnDropDownOpened;
            this.AssociatedObject.DropDownClosed += OnDropDownClosed;
        }

        private void OnDropDownOpened(object sender, System.EventArgs e)
        {
            // BeginInvoke posts the callback rather than calling it, so the frame starts only
            // after this opening event has finished.
            Dispatcher.BeginInvoke(DispatcherPriority.Normal, new DispatcherOperationCallback(DispatcherOperationBegin), null);
        }

        private void OnDropDownClosed(object sender, System.EventArgs e)
        {
            if (dispatcherFrame != null)
            {
                dispatcherFrame.Continue = false;
                dispatcherFrame = null;
            }
        }

        protected override void OnDetaching()
        {
            this.AssociatedObject.DropDownOpened -= OnDropDownOpened;
            this.AssociatedObject.DropDownClosed -= OnDropDownClosed;
        }

    }
}
