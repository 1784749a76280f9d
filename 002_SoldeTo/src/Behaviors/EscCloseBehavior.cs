/*
 * Attached to a VelvirenWindow, closes that window when the Escape key is released while focus is
 * anywhere inside it.
 */
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Threading;

using Microsoft.Xaml.Behaviors;



namespace SoldeTo.Behaviors
{
    public class EscCloseBehavior : Behavior<VelvirenWindow>
    {
        protected override void OnAttached()
        {
            // Subscribing here and unsubscribing in OnDetaching keeps the handler from outliving
            // the attachment.
            this.AssociatedObject.KeyUp += AssociatedObject_KeyUp;
        }

        private void AssociatedObject_KeyUp(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Escape)
                this.AssociatedObject.Close();
        }

        protected override void OnDetaching()
        {
            this.AssociatedObject.KeyUp -= AssociatedObject_KeyUp;
        }
    }
}
