/*
 * Reorders the field panels of a taskpane's StackPanel from a JSON order list. Fields named in the
 * list are moved first, in list order, to a run that begins at the first movable panel. Every
 * panel name from FieldItem.GetFieldDictionary() that was not recorded in that pass is then placed
 * just after its nearest preceding default-order neighbour that is present. EncodeDataFieldName
 * builds the "DF"-prefixed names used for data fields.
 */
using SoldeTo.TaskPaneControls.WordDa;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using System.Windows;
using System.Windows.Controls;

namespace SoldeTo.Util
{
    /// <summary>
    /// Responsible for ordering the taskpanes based on the taskpane orders json file
    /// </summary>
    public class TaskpaneFieldOrderer
    {
        /// <summary>
        /// Orders the fields in the given parent stack panel
        /// </summary>
        /// <param name="json">taskpane order json file</param>
        /// <param name="parent">the stack panel containing the controls that need to be reordered</param>
        public void OrderFields(string json, StackPanel parent)
        {
            // An empty or whitespace order leaves the panel untouched.
            if (!string.IsNullOrWhiteSpace(json))
            {
                var list = JsonConvert.DeserializeObject<FieldOrder>(json);

                if (list != null)
                {
                    // Panels tagged "FixedPosition" and non-StackPanel children before the first
                    // movable panel keep their places; -1 means there is no movable panel.
                    int startingPoint = parent.Children.Cast<UIElement>().ToList().FindIndex(x => x is StackPanel && (x as StackPanel).Tag?.ToString() != "FixedPosition");

                    // A deferred LINQ view over parent.Children, so each later query sees the
                    // order as changed by earlier moves.
                    IEnumerable<UIElement> parentChildrenList = parent.Children.Cast<UIElement>();

                    // With no movable panel, default placement falls back to the end of the
                    // children.
                    int defaultStartingPoint = startingPoint == -1 ? parentChildrenList.Count() : startingPoint;

                    List<string> ExistingStackPanel = new List<string>();

                    foreach (var field in list.Lists)
                    {
                        if (field.DataFieldName == null)
                        {
                            field.TranslateFieldID();
                        }
                        else
                        {
                            field.EncodeDataFieldName();
                        }

                        // Items without a stack panel name cannot be matched to a child and are
                        // skipped.
                        if (!string.IsNullOrWhiteSpace(field.FieldStackPanelName))
                        {
                            // Only items without a DataFieldName are recorded, so only their
                            // panels are exempt from the default-placement pass below.
                            if (field.DataFieldName == null)
                            {
                                ExistingStackPanel.Add(field.FieldStackPanelName);
                            }

                            var child = parentChildrenList.Where(x => (x as FrameworkElement)?.Name == field.FieldStackPanelName).FirstOrDefault();

                            if (child != null)
                            {
                                parent.Children.Remove(child);
                                // Each matched panel goes to the next slot of the run; for
                                // example, with startingPoint 2 the first two listed panels end up
                                // at indexes 2 and 3.
                                if (startingPoint == -1)
                                {
                                    parent.Children.Add(child);
                                }
                                else
                                {
                                    parent.Children.Insert(startingPoint, child);
                                    startingPoint++;
                                }
                            }
                        }
                    }
                    var defaultPositions = FieldItem.GetFieldDictionary().Values.ToList();

                    foreach (var stackPanelName in defaultPositions)
                    {
                        if (!ExistingStackPanel.Contains(stackPanelName))
                        {
                            //find nearest preceding panel that is existing in this taskpane
                            int index = 0;
                            index = defaultPositions.IndexOf(stackPanelName) - 1;
                            // Walks back through the default order until it reaches a name that
                            // exists among the children, or runs out at -1.
                            while (index >= 0 && !parentChildrenList.Any(x => (x as FrameworkElement)?.Name == defaultPositions[index]))
                            {
                                index--;
                            }

                            int moveIndex = defaultStartingPoint;

                            if (index >= 0)
                            {
                                var precedingStackPanel = parentChildrenList.FirstOrDefault(x => (x as FrameworkElement)?.Name == defaultPositions[index]);
                                if (precedingStackPanel == null)
                                {
                                    continue;
                                }
                                moveIndex = parent.Children.IndexOf(precedingStackPanel) + 1;
                            }

                            var child = parentChildrenList.Where(x => (x as FrameworkElement)?.Name == stackPanelName).FirstOrDefault();

                            if (child != null)
                            {
                                // Removing a child that sits before the target shifts the target
                                // down by one; for example, child at 1 and preceding panel at 3
                                // gives moveIndex 4, and after removal the panel lands at 3, right
                                // after its neighbour.
                                if (parent.Children.IndexOf(child) < moveIndex)
                                {
                                    moveIndex--;
                                }
                                parent.Children.Remove(child);
                                parent.Children.Insert(moveIndex, child);
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Encodes the specified string in UrlEncoding and prepends "DF" (DF=Data Field)
        /// We use this mainly for XML tags
        /// </summary>
        /// <param name="name">string to encode</param>
        /// <returns>encoded string</returns>
        public static string EncodeDataFieldName(string name)
        {
            byte[] encoded = System.Text.Encoding.UTF8.GetBytes(name);
            // UrlTokenEncode emits URL-safe Base64 with a trailing padding count, and then every
            // "-" is dropped; for example, "Date" gives "DFRGF0ZQ2".
            return "DF" + HttpServerUtility.UrlTokenEncode(encoded).Replace("-", "");
        }
    }
}
