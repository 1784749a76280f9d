/*
 * Asks whether to finalize the current document or a new one and passes both choices on.
 */
using System;
using Microsoft.Office.Interop.Word;
using SoldeTo.Common;
using SoldeTo.Util;
using System.Collections.Generic;
using System.Linq;

namespace SoldeTo.Windows
{
	/// <summary>
	/// Interaction logic for FinalizeDocumentWindow.xaml
	/// </summary>
	public partial class FinalizeDocumentWindow : VelvirenWindow
	{
		public FinalizeDocumentWindow()
		{
			this.InitializeComponent();
		}

		private void OKBtn_Click(object sender, System.Windows.RoutedEventArgs e)
		{
			try
			{
				// Closing first means the window is already gone if finalizing throws. Unchecked
				// or indeterminate boxes pass false, and failures are only logged.
				this.Close();
				Utils.FinalizeDocument(CurrentDocument.IsChecked == true, NewDocument.IsChecked == true);
			}
			catch (Exception ex)
			{
				Logger.LogException(ex);
			}
		}

		private void CancelBtn_Click(object sender, System.Windows.RoutedEventArgs e)
		{
			this.Close();
		}
	}
}
