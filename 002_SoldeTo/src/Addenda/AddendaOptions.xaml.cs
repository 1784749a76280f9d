/*
 * Options dialog that mirrors four addendum checkboxes to registry values under
 * ConfigSettings.VelvirenKeyFolder. Construction loads each value into its property and checkbox.
 * OK writes the checkbox states back through AddendaCommands.StoreOptionsInRegistry, while Cancel
 * closes without writing. Other code can create the window just to call LoadOptionsFromRegistry
 * and read the properties.
 */
using System;
using System.Windows;
using Microsoft.Win32;
using Word = Microsoft.Office.Interop.Word;
using Microsoft.Office.Core;
using SoldeTo.Util;

namespace SoldeTo.Addenda;

public partial class AddendaOptions
{
    #region variables
    /// <summary>
    /// These hold the last loaded values, not live checkbox states, since only
    /// LoadOptionsFromRegistry sets them.
    /// </summary>
    public bool ColorIsChecked { get; private set; }


    public bool QuotationIsChecked { get; private set; }


    public bool NrInPageIsChecked { get; private set; }

    public bool DeleteHighlightsIsChecked { get; private set; }

    #endregion

    #region public methods

    public AddendaOptions()
    {
        InitializeComponent();
        LoadOptionsFromRegistry();
    }

    #endregion

    #region interface implementation

    private void OK_Click(object sender, RoutedEventArgs e)
    {
        StoreOptionsInRegistry();

        this.Close();
    }

    private void Cancel_Click(object sender, RoutedEventArgs e)
    {
        this.Close();
    }

    #endregion

    #region private methods

    private void StoreOptionsInRegistry()
    {
        // A null checkbox or an indeterminate state is stored as false.
        AddendaCommands.StoreOptionsInRegistry((addendumColor?.IsChecked).GetValueOrDefault(), (addendumQuotation?.IsChecked).GetValueOrDefault(),
            (addendumNrInPage?.IsChecked).GetValueOrDefault(), (addendumDeleteHighlight?.IsChecked).GetValueOrDefault());
    }

    public void LoadOptionsFromRegistry()
    {
        // With a null default, a missing key and a missing value name both give null and fall to
        // the default below. A stored string other than true or false in any case makes
        // Boolean.Parse throw.
        var keyValue = Registry.GetValue(Common.ConfigSettings.VelvirenKeyFolder, "AddendumColorIsChecked", null);
        if (keyValue != null)
        {
            ColorIsChecked = Boolean.Parse(keyValue.ToString());
        }
        else
        {
            ColorIsChecked = false;
        }

        var keyValueQuotation = Registry.GetValue(Common.ConfigSettings.VelvirenKeyFolder, "AddendumQuotationIsChecked", null);
        if (keyValueQuotation != null)
        {
            QuotationIsChecked = Boolean.Parse(keyValueQuotation.ToString());
        }
        else
        {
           // Unlike the other three options, an unset quotation value falls back to the
           // UseQuotesAroundAppendix setting in Sections, defaulting to false.
           QuotationIsChecked = SettingsManager.GetSettingAsBool("UseQuotesAroundAppendix", "Sections", false, MsoLanguageID.msoLanguageIDNone);
        }

        var keyValueNrInPage = Registry.GetValue(Common.ConfigSettings.VelvirenKeyFolder, "AddendumNrInPageIsChecked", null);
        if (keyValueNrInPage != null)
        {
            NrInPageIsChecked = Boolean.Parse(keyValueNrInPage.ToString());
        }
        else
        {
            NrInPageIsChecked = false;
        }

        var deleteHighlight = Registry.GetValue(Common.ConfigSettings.VelvirenKeyFolder, "AddendumDeleteHighlightIsChecked", null);
        if (deleteHighlight != null)
        {
            DeleteHighlightsIsChecked = Boolean.Parse(deleteHighlight.ToString());
        }
        else
        {
            DeleteHighlightsIsChecked = false;
        }

        // The checkboxes are set only after all four values are resolved, so the dialog opens
        // showing stored or default values.
        addendumColor.IsChecked = ColorIsChecked;
        addendumQuotation.IsChecked = QuotationIsChecked;
        addendumNrInPage.IsChecked = NrInPageIsChecked;
        addendumDeleteHighlight.IsChecked = DeleteHighlightsIsChecked;
    }

    #endregion
}
