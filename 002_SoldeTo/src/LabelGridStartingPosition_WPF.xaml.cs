using System.Windows;
using System.Windows.Controls;

namespace SoldeTo
{
    /// <summary>
    /// Shows the label sheet as a grid of rows x columns numbered row by row; clicking a label
    /// sets SelectedPosition to its number. The current start position is shown pressed.
    /// </summary>
    public partial class LabelGridStartingPosition_WPF : VelvirenWindow
    {
        public bool ResultOk { get; private set; }
        public int SelectedPosition { get; private set; }

        public LabelGridStartingPosition_WPF(int rows, int columns, int startPosition)
        {
            InitializeComponent();
            SelectedPosition = startPosition;
            LabelGrid.Rows = rows;
            LabelGrid.Columns = columns;
            for (int position = 1; position <= rows * columns; position++)
            {
                int number = position;
                var button = new Button { Content = number.ToString(), Width = 60, Height = 30, Margin = new Thickness(2), FontWeight = number == startPosition ? FontWeights.Bold : FontWeights.Normal };
                button.Click += (s, e) =>
                {
                    SelectedPosition = number;
                    ResultOk = true;
                    Close();
                };
                LabelGrid.Children.Add(button);
            }
        }
    }
}
