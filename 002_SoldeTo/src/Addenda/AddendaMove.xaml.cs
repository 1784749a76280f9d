/*
 * Dialog for reordering the document's addenda. It reads the sections once when built, lists their
 * names, and lets the user shift the selected name up or down. On OK it passes the unchanged
 * section list, the names in their new order and the renumber choice to
 * AddendaCommands.MoveAddenda.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using SoldeTo.Addenda.Model;
using SoldeTo.Common;
using SoldeTo.Util;
using Word = Microsoft.Office.Interop.Word;

namespace SoldeTo.Addenda;

public partial class AddendaMove
{
    #region variables

    /// <summary>
    /// Keeps its original order; only the ListBox items are reordered.
    /// </summary>
    private List<AddendaSection> AddendaSections;
    private AddendaOptions addendaOptions;

    #endregion

    #region public methods

    public AddendaMove()
    {
        InitializeComponent();

        addendaOptions = new AddendaOptions();
        addendaOptions.LoadOptionsFromRegistry();

        AddendaSections = ReadAddendasFromPage();
    }

    /// <summary>
    /// Adds one item per section in the order returned, so item positions start aligned with the
    /// returned list.
    /// </summary>
    public List<AddendaSection> ReadAddendasFromPage()
    {
        var addendaSections = AddendaCommands.ReadAddendas();
        foreach (var addendaSection in addendaSections)
        {
            ListOfAddendums.Items.Add(new ListBoxItem { Content = addendaSection.Name, AllowDrop = true });
        }

        return addendaSections;
    }

    #endregion

    #region interfaces implementations

    private void OK_Click(object sender, RoutedEventArgs e)
    {
        // Names are read in current ListBox order; an unchecked or indeterminate renumber box
        // passes false.
        AddendaCommands.MoveAddenda(AddendaSections, ListOfAddendums.Items.Cast<ListBoxItem>().Select(item => item.Content.ToString()).ToList(),
            ReNumberAddenda.IsChecked.GetValueOrDefault());


        Close();
    }

    private void Cancel_Click(object sender, RoutedEventArgs e)
    {
        Close();
    }
    

    private void UpClick(object sender, RoutedEventArgs e)
    {
        var index = ListOfAddendums.SelectedIndex;

        // Needs a selection that is not already first; with nothing selected the index is -1 and
        // nothing moves.
        if (index - 1 >= 0 && ListOfAddendums.Items.Count > index)
        {
            var content = ListOfAddendums.SelectedValue as ListBoxItem;

            var newItem = new ListBoxItem
            {
                Content = content.Content,
                IsSelected = content.IsSelected
            };

            // A fresh item copying the text and selection state is inserted, so the moved entry
            // stays selected for repeated clicks.
            ListOfAddendums.Items.RemoveAt(index);
            ListOfAddendums.Items.Insert(index - 1, newItem);
        }
    }

    private void DownClick(object sender, RoutedEventArgs e)
    {
        var index = ListOfAddendums.SelectedIndex;

        if (index >= 0 && ListOfAddendums.Items.Count > (index + 1))
        {
            var content = ListOfAddendums.SelectedValue as ListBoxItem;

            var newItem = new ListBoxItem
            {
                Content = content.Content,
                IsSelected = content.IsSelected
            };

            ListOfAddendums.Items.RemoveAt(index);
            ListOfAddendums.Items.Insert(index + 1, newItem);
        }
    }

    #endregion
}
