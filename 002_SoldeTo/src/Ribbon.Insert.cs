using System.Globalization;
using Microsoft.Office.Core;
using SoldeTo.Common;
using SoldeTo.Windows;

namespace SoldeTo
{
    /// <summary>
    /// The Insert group's windows and the symbols menu's buttons.
    /// </summary>
    public partial class Ribbon
    {
        /// <summary>
        /// onAction of the symbols menu's buttons (GetDynamicContent): types the symbol whose hex
        /// code is the button's tag.
        /// </summary>
        public void OnSymbolButtonClick(IRibbonControl control)
        {
            if (Login.AssureLogin(OperationType.Insert_Symbol).HasValue)
            {
                TypeSymbolOf(control);
            }
        }

        /// <summary>The button's symbol typed at the selection: what it runs once the licence check has passed.</summary>
        internal static void TypeSymbolOf(IRibbonControl control)
        {
            ThisAddIn.Instance.Application.Selection.TypeText(char.ConvertFromUtf32(int.Parse(control.Tag, NumberStyles.HexNumber)));
        }

        private static void ShowTableInsertionWindow()
        {
            new VelvirenTableInsertionWindow().ShowDialog();
        }

        private static void ShowSequentialNumberingDialog()
        {
            new SequentialNumberingDialog().ShowDialog();
        }

        private static void ShowDocIdWindow()
        {
            new VelvirenDocIdWindow().ShowDialog();
        }

        private static void ShowDraftDateStampWindow()
        {
            new VelvirenDraftDateStampWindow().ShowDialog();
        }

        private static void ShowClosingAgendaWindow()
        {
            new Insert_Closing_Agenda().ShowDialog();
        }

        private static void ShowFinalizeDocumentWindow()
        {
            new FinalizeDocumentWindow().ShowDialog();
        }

        private static void ShowInformation(string message)
        {
            new VelvirenInformationWindow(message).ShowDialog();
        }
    }
}
