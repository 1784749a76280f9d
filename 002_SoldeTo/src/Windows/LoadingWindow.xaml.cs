/*
 * A loading window whose XAML bindings resolve against the window itself.
 */
using System.Windows.Controls;

namespace SoldeTo.Windows
{
    public partial class LoadingWindow : VelvirenWindow
    {
        public LoadingWindow()
        {
            InitializeComponent();
            DataContext = this;
        }
    }

}
