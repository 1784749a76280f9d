/*
 * Lets the user choose a document font and size. The constructor lists the host application's font
 * names alphabetically, preselects the current font and size, and restores the all-styles or
 * Normal-based choice from the registry. Ok stays false unless the OK button closes the dialog,
 * which also saves that choice.
 */
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using SoldeTo.Common;
using LordeTro.RemoteConnectorV2;
using SoldeTo.Util;

namespace SoldeTo
{
	/// <summary>
	/// Interaction logic for DocumentFontDialog.xaml
	/// </summary>
	public partial class DocumentFontDialog : VelvirenWindow
	{
		private const string DEFAULT_FONT = "Calibri";
		private const int DEFAULT_SIZE = 11;
		private const int MIN_SIZE = 6;
		private const int MAX_SIZE = 14;

		public bool Ok { get; set; }

		public DocumentFontDialog()
		{
			InitializeComponent();
			LoadRadioButtonValue();
			var fonts = ThisAddIn.Instance.Application.FontNames.Cast<string>().ToList().OrderBy(q => q).ToList();

			string selectedFont = GetFontToSelect();
			int selectedSize = GetSizeToSelect();

			foreach (var font in fonts)
			{
				var item = new ComboBoxItem();
				item.Content = font;

				// The match is exact and case-sensitive, so an unmatched font leaves nothing
				// selected.
				if (font == selectedFont)
					item.IsSelected = true;

				FontComboBox.Items.Add(item);
			}

			// A size of zero or less leaves the size box at its default text.
			if (selectedSize > 0)
				SizeComboBox.Text = selectedSize.ToString();

			Ok = false;
		}

		private void OkButton_Click(object sender, RoutedEventArgs e)
		{
			Ok = true;
			SaveRadioButtonValue();
			Close();
		}

		private void SaveRadioButtonValue()
		{
			bool isAllStyles = AllStyles.IsChecked.GetValueOrDefault();
			// A bool is stored as the string "True" or "False", the form the load step compares
			// against.
			Microsoft.Win32.Registry.SetValue(ConfigSettings.VelvirenKeyFolder, "AllStylesDocumentFont", isAllStyles);
		}


		private void LoadRadioButtonValue()
		{
			object allStyles = Microsoft.Win32.Registry.GetValue(Login.VelvirenKeyFolder, "AllStylesDocumentFont", null);
			// Any stored string other than "False" or "false" keeps the default button; only a
			// missing or non-string value falls back to the login setting.
			if (allStyles is string)
			{
				if (((string)allStyles == "False") || ((string)allStyles == "false"))
				{
					BasedOnNormal.IsChecked = true;
				}
			}
			else if (!SettingsManager.GetSettingAsBool("SetDocumentFontAll", "Tools"))    //use login setting if no value saved
			{
				BasedOnNormal.IsChecked = true;
			}
		}

		private void CancelButton_Click(object sender, RoutedEventArgs e)
		{
			Ok = false;
			Close();
		}
	}
}
