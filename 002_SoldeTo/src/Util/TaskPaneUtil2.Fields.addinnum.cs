using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Media;
using Microsoft.Office.Interop.Word;
using SoldeTo.Common.General;

namespace SoldeTo.Util
{
    internal static partial class TaskPaneUtil2
    {
        /// <summary>
        /// The template content-control titles each standard pane field fills.
        /// </summary>
        private static readonly Dictionary<string, string[]> FieldControlTitles = new Dictionary<string, string[]>
        {
            { "Date", new[] { "Date" } },
            { "Recipients", new[] { "Recipient(s)", "Address(es)", "To", "Custom Recipient Block" } },
            { "To", new[] { "To" } },
            { "Firm", new[] { "To (Company)" } },
            { "FaxNumber", new[] { "To (Fax Number)" } },
            { "PhoneNumber", new[] { "To (Phone Number)" } },
            { "Salutation", new[] { "Salutation" } },
            { "CC", new[] { "Courtesy Copy" } },
            { "BCC", new[] { "Blind Copy" } },
            { "FileNumber", new[] { "Our File Number", "File Number" } },
            { "ClientFileNumber", new[] { "Their File Number", "Client File Number" } },
            { "NoOfPages", new[] { "No. of Pages" } },
            { "Delivery", new[] { "Delivery" } },
            { "Handling", new[] { "Handling" } },
            { "Attention", new[] { "Attention" } },
            { "OfficeLocation", new[] { "Office Location" } },
            { "ReLine", new[] { "Re Line" } },
            { "Closing", new[] { "Closing" } },
            { "Enclosures", new[] { "Enclosure" } },
        };

        /// <summary>
        /// Shows a pane's standard field (its "...Field" panel) only when the template (the given
        /// document, else the active one) has a content control it fills; fields that fill no
        /// control (author, options) stay as they are.
        /// </summary>
        public static void HideUnusedFields(object pane, Document document, bool forMultiPrint, bool forRepeatBlock)
        {
            if (!(pane is FrameworkElement element))
            {
                return;
            }
            document = document ?? ThisAddIn.Instance.Application.ActiveDocument;
            var titles = new HashSet<string>(DocumentUtils.GetAllContentControls(document, "LX-TEMPLATE").Select(cc => cc.Title).Where(t => t != null));
            foreach (var field in FieldControlTitles)
            {
                if (element.FindName(field.Key + "Field") is UIElement panel)
                {
                    panel.Visibility = field.Value.Any(titles.Contains) ? Visibility.Visible : Visibility.Collapsed;
                }
            }
        }

        /// <summary>
        /// Every element of type T below the parent in the visual tree.
        /// </summary>
        public static IEnumerable<T> FindChildren<T>(DependencyObject parent) where T : DependencyObject
        {
            for (int i = 0; i < VisualTreeHelper.GetChildrenCount(parent); i++)
            {
                DependencyObject child = VisualTreeHelper.GetChild(parent, i);
                if (child is T match)
                {
                    yield return match;
                }
                foreach (T below in FindChildren<T>(child))
                {
                    yield return below;
                }
            }
        }
    }
}
