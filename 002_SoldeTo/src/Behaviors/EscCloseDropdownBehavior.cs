/*
 * Closes an attached ComboBox's open list when Escape is released, without letting the same key
 * press close anything else.
 */
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Threading;

using Microsoft.Xaml.Behaviors;


namespace SoldeTo.Behaviors
{
    public class EscCloseDropdownBehavior : Behavior<ComboBox>
    {
        protected override void OnAttached()
        {
            this.AssociatedObject.KeyUp += AssociatedObject_KeyUp;
        }

        private void AssociatedObject_KeyUp(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Escape)
            {
                this.AssociatedObject.IsDropDownOpen = false;
                // Marking the event handled stops ancestors' ordinary KeyUp handlers, such as
                // EscCloseBehavior's on a window, from also acting on this Escape.
                e.Handled = true;
            }
        }

        protected override void OnDetaching()
        {
            this.AssociatedObject.KeyUp -= AssociatedObject_KeyUp;
        }
    }
}
