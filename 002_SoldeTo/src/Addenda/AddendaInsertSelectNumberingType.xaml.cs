/*
 * Modal dialog whose only result is whether the user confirmed; the caller reads OK_Run after it
 * closes.
 */
using System.Windows;

namespace SoldeTo.Addenda;

public partial class AddendaInsertSelectNumberingType
{
    #region variables

    /// <summary>
    /// Set true only by OK; Cancel or closing the window leaves it false.
    /// </summary>
    public bool OK_Run;

    #endregion

    #region public methods

    public AddendaInsertSelectNumberingType()
    {
        InitializeComponent();
        OK_Run = false;
    }

    #endregion

    #region interfaces implementations

    private void OK_Click(object sender, RoutedEventArgs e)
    {
        OK_Run = true;
        Close();
    }

    private void Cancel_Click(object sender, RoutedEventArgs e)
    {
        Close();
    }

    #endregion
}
