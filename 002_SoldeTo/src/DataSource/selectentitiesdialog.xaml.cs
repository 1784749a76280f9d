/*
 * Shows the entities linked to a matter in a grid, lets the user tick which ones to use, and hands
 * the choice back as entity models or as contact records. The constructor loads the grid from a
 * joined query and then fills a role filter from a saved setting. Picking a filter ticks the
 * entities whose role code is in that filter's list. In insert mode, two grid columns are hidden,
 * the job title and company name panels are shown, and checkbox states are restored from static
 * fields that the OK click writes back. Callers read ResultOK and then SelectedEntities or
 * SelectedContacts.
 */
using SoldeTo.Common;
using SoldeTo.Common.Language;
using SoldeTo.Common.Models;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using SoldeTo.Util;

namespace SoldeTo.DataSource;
/// <summary>
/// Interaction logic for SelectEntitiesDialog.xaml
/// </summary>
public partial class SelectEntitiesDialog : VelvirenWindow
{
	/// <summary>
	/// Static, so the value is shared by every instance of the dialog for the life of the process;
	/// None means the first insert-mode dialog starts with job title unchecked.
	/// </summary>
	private static JobTitleVisibility LastJobTitleVisibility { get; set; } = JobTitleVisibility.None;
	private static bool LastCompanyNameVisibility { get; set; } = true;
	private static bool LastUseAttentionLineVisibility { get; set; } = true;
	/// <summary>
	/// Set only in the constructor; it decides whether OK saves the checkbox states into the static
	/// fields.
	/// </summary>
	private bool forInsertEntities;

	public bool ResultOK { get; set; }

	public List<SelectedEntityModel> AllEntities { get; set; }

	/// <summary>
	/// Rebuilt from the grid's items on each read, keeping only models whose Used flag is set;
	/// items of any other type are skipped.
	/// </summary>
	public List<SelectedEntityModel> SelectedEntities
	{
		get
		{
			var selectedEntities = new List<SelectedEntityModel>();

			foreach (var item in EntityGrid.Items)
			{
				if (item is SelectedEntityModel)
				{
					var entity = item as SelectedEntityModel;

					if (entity.Used)
						selectedEntities.Add(entity);
				}
			}

			return selectedEntities;
		}
	}

    /// <summary>
    /// Maps two checkboxes onto three values: JobTitleOnSameRow is ignored while UseJobTitle is
    /// unchecked, and a null IsChecked counts as false.
    /// </summary>
    public JobTitleVisibility JobTitleVisibility
    {
        get
        {
            if (UseJobTitle.IsChecked.GetValueOrDefault())
            {
                if (JobTitleOnSameRow.IsChecked.GetValueOrDefault())
                {
                    return JobTitleVisibility.DisplayInSameLine;
                }
                else
                {
                    return JobTitleVisibility.DisplayInSeparateLine;
                }
            }

			return JobTitleVisibility.None;
        }
    }

    public bool CompanyNameVisibility
    {
        get
        {
            return UseCompanyName.IsChecked.GetValueOrDefault();
        }
    }

	public List<SelectedContact> SelectedContacts
	{
		get
		{
			var selectedContacts = new List<SelectedContact>();

            foreach (var item in SelectedEntities)
            {
                // These stay null when a query finds no row, so the contact then carries nulls
                // rather than empty strings.
                string suffix = null, prefix = null, firstName = null, lastName = null, address1 = null, city = null, province = null, postalCode = null, country = null, jobTitle = null;

                // Only the first row is read, and the ItemArray indices below follow the order of
                // the column list in this call.
                var dtContactInfo = DataSourceManager.GetData("Entities", $"EN_Key = {item.Key}", $"EN_Name_Title,EN_Name_First,EN_Name_Middle,EN_Name_Last,EN_Name_Suffix,EN_JobTitle");
                if (dtContactInfo.Rows.Count > 0)
                {
                    prefix = dtContactInfo.Rows[0].ItemArray[0].ToString();
                    firstName = dtContactInfo.Rows[0].ItemArray[1].ToString();
                    var middleName = dtContactInfo.Rows[0].ItemArray[2].ToString();
                    lastName = dtContactInfo.Rows[0].ItemArray[3].ToString();
                    suffix = dtContactInfo.Rows[0].ItemArray[4].ToString();
                    jobTitle = dtContactInfo.Rows[0].ItemArray[5].ToString();
                }

                // The address comes from the cross-reference joined to Addresses for
                // DataSourceManager.LoadedMatter, not for the matterId given to the constructor;
                // only the first address row is used.
                var dtAddress = DataSourceManager.GetData("EntityXref", $"EX_EN_Key = {item.Key} and EX_MM_Key = {DataSourceManager.LoadedMatter.Id}", $"AD_Street, AD_City, AD_Prov, AD_Postal, AD_Country", "Addresses", "EX_AD_Key = AD_Key");

                if (dtAddress.Rows.Count > 0)
                {
                    address1 = dtAddress.Rows[0].ItemArray[0].ToString();
                    city = dtAddress.Rows[0].ItemArray[1].ToString();
                    province = dtAddress.Rows[0].ItemArray[2].ToString();
                    postalCode = dtAddress.Rows[0].ItemArray[3].ToString();
                    country = dtAddress.Rows[0].ItemArray[4].ToString();
                }

                // Every contact gets the same IsSelected value from the attention line checkbox
                // and a list holding exactly one address.
                selectedContacts.Add(new SelectedContact
                {
                    Prefix = prefix,
                    FirstName = firstName,
                    LastName = lastName,
                    Suffix = suffix,
                    JobTitle = jobTitle,
                    CompanyName = item.Company,
                    IsSelected = UseAttentionLine.IsChecked.GetValueOrDefault(),
                    Addresses = new List<Common.DTOs.AuthorAddressDTO>
                    { new Common.DTOs.AuthorAddressDTO { Address1 = address1, City = city, Province = province, PostalCode = postalCode, Country = country } },
                });
            }

            return selectedContacts;
		}
	}

	/// <summary>
	/// Matches by Key against AllEntities, which the constructor fills, so this must be called
	/// after construction; keys with no match are ignored.
	/// </summary>
	public void PopulateWithEntities(List<SelectedEntityModel> prePopulateEntities)
	{
		if (prePopulateEntities != null)
			foreach (var entity in prePopulateEntities)
			{
				var ent = AllEntities.FirstOrDefault(x => entity.Key == x.Key);
				if (ent != null)
				{
					ent.Used = true;
					ent.BCC = entity.BCC;
					ent.CC = entity.CC;
				}
			}
	}

	/// <summary>
	/// PopulateEntities runs first because setting the filter's SelectedIndex can raise
	/// Filter_SelectionChanged, which walks AllEntities.
	/// </summary>
	public SelectEntitiesDialog(string matterId, bool forInsertEntities = false)
	{
		InitializeComponent();
		PopulateEntities(matterId);
		ShowAndPopulateFilter();

		if (forInsertEntities)
		{
			this.forInsertEntities = true;
			HideShowInsertEntitySpecificControls();
		}
	}

	private void ShowAndPopulateFilter()
    {
		// The setting holds filters separated by semicolons, each a name followed by
		// comma-separated role codes; for example "Parties, PL, DF; Counsel, LC" gives two
		// filters.
		var savedFiltersString = SettingsManager.GetSetting("SelectEntityFilters", "MatterMaster");

		var filtersPairs = new List<KeyValuePair<string, List<string>>>();

		// If the setting is missing, the filter panel keeps the visibility set in XAML and no
		// filter is loaded.
		if (savedFiltersString != null)
        {
			// The first entry has an empty role list, so selecting it unticks every entity,
			// because Contains on an empty list is always false.
			filtersPairs.Add(new KeyValuePair<string, List<string>>(LanguageManager.GetTranslation(350, "None"), new List<string>()));

			var filters = savedFiltersString.Split(';').Select(x => x.Trim()).ToArray();
            foreach (var filter in filters)
            {
				var filterArray = filter.Split(',').Select(x => x.Trim()).ToArray();
				// An entry with a name but no role codes is dropped.
				if (filterArray.Length > 1)
                {
					filtersPairs.Add(new KeyValuePair<string, List<string>> ( filterArray[0], filterArray.Skip(1).ToList() ));
				}
            }

            Filter.DisplayMemberPath = "Key";
			FilterStackPanel.Visibility = Visibility.Visible;
			Filter.ItemsSource = filtersPairs;
			Filter.SelectedIndex = 0;
		}
    }

	private void HideShowInsertEntitySpecificControls()
    {
		// Columns are hidden by position, so reordering the XAML columns changes which ones
		// disappear.
		EntityGrid.Columns[4].Visibility = Visibility.Collapsed;
		EntityGrid.Columns[5].Visibility = Visibility.Collapsed;

		//Show job title and company name controls's stack panels
		JobTitleStackPanel.Visibility = Visibility.Visible;
		CompanyNameStackPanel.Visibility = Visibility.Visible;

		LoadJobTitleVisibility();
		LoadCompanyNameVisibility();
		LoadUseAttentionLineVisibility();
	}

    private void LoadJobTitleVisibility()
    {
        // DisplayInSeparateLine ticks only UseJobTitle and leaves JobTitleOnSameRow at its XAML
        // default; None changes neither box.
        switch (LastJobTitleVisibility)
		{
			case JobTitleVisibility.DisplayInSameLine:
				JobTitleOnSameRow.IsChecked = true;
				UseJobTitle.IsChecked = true;
				break;
			case JobTitleVisibility.DisplayInSeparateLine:
				UseJobTitle.IsChecked = true;
				break;
			default:
				break;
		}
	}

	private void LoadCompanyNameVisibility()
    {
		if (LastCompanyNameVisibility)
			UseCompanyName.IsChecked = true;
		else
			UseCompanyName.IsChecked = false;
	}

	private void LoadUseAttentionLineVisibility()
    {
		if (LastUseAttentionLineVisibility)
			UseAttentionLine.IsChecked = true;
		else
			UseAttentionLine.IsChecked = false;
	}

	private void PopulateEntities(string matterId)
	{
		var entities = new List<SelectedEntityModel>();

		// A null or non-numeric matterId yields an empty list rather than null, so later loops
		// over AllEntities still work.
		if (!long.TryParse(matterId?.Trim(), out var matterKey))
		{
			EntityGrid.ItemsSource = entities;
			AllEntities = entities;
			return;
		}

		// Columns 1 to 6 feed the full name, 6 to 8 the company and role, and 9 and 10 the CC and
		// BCC flags.
		var dt = DataSourceManager.GetData("Entities", $"EX_MM_Key = {matterKey}", "EN_Key, EN_Name_First, EN_Name_Middle, EN_Name_Last, EN_Name_Suffix, EN_Is_Company, EN_Company_Name, ER_Code, ER_Description, EX_CCList, EX_BCCList", "EntityXref", "EN_Key = EX_EN_Key", "EntityRoles", "EX_ER_Code = ER_Code");

		foreach (System.Data.DataRow row in dt.Rows)
		{
            try
            {
                var entity = new SelectedEntityModel 
				{ 
					FullName = MatterMasterPaneUtils.GetEntityFullName(row, 1, 2, 3, 4, 5, 6), 
					Company = row.ItemArray[6]?.ToString(), 
					Key = (int)row.ItemArray[0], 
					RoleCode = row.ItemArray[7]?.ToString(), 
					RoleName = row.ItemArray[8]?.ToString(), 
					CC = row.ItemArray[9]?.ToString() == "1", 
					BCC = row.ItemArray[10]?.ToString() == "1"
				};

				entities.Add(entity);
            }
            catch (Exception)
            { }
		}

		EntityGrid.ItemsSource = entities;

		AllEntities = entities;
	}

	private void OKBtn_Click(object sender, RoutedEventArgs e)
	{
		// States are saved only in insert mode, and only on OK.
		if (forInsertEntities)
		{
			LastCompanyNameVisibility = CompanyNameVisibility;
			LastJobTitleVisibility = JobTitleVisibility;
			LastUseAttentionLineVisibility = UseAttentionLine.IsChecked.GetValueOrDefault();
		}

		// ResultOK is set before Close so the caller reads true once the dialog has closed.
		ResultOK = true;
		Close();
	}

	private void Cancel_Click(object sender, RoutedEventArgs e)
	{
	}

	private void Filter_SelectionChanged(object sender, SelectionChangedEventArgs e)
	{
		var selectedItem = (sender as ComboBox).SelectedItem;

		// Any other selection is ignored; otherwise each entity's Used flag is overwritten,
		// replacing manual ticks and pre-populated choices.
		if (selectedItem is KeyValuePair<string, List<string>>)
        {
			var rolesKeys = ((KeyValuePair<string, List<string>>)(sender as ComboBox).SelectedItem).Value;

			foreach (var item in AllEntities)
            {
				item.Used = rolesKeys.Contains(item.RoleCode);
			}
		}
	}
}
