/*
 * Finds the TreeViewItem container that shows a given data item anywhere in a WPF tree, looking
 * first among direct children and then depth-first through each child's own items.
 */
namespace SoldeTo.Windows.ParagraphNumbering
{
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Threading;

    internal static class TreeViewUtil
    {
        public static TreeViewItem GetTreeViewItemFromChildObject(this ItemsControl control, object childObject)
        {
            // ContainerFromItem yields null when the item is not a direct child or its container
            // has not been generated.
            TreeViewItem treeViewItem = control.ItemContainerGenerator.ContainerFromItem(childObject) as TreeViewItem;

            if (treeViewItem != null)
            {
                return treeViewItem;
            }
            else
            {
                foreach (object otherChildObject in control.Items)
                {
                    treeViewItem = control.ItemContainerGenerator.ContainerFromItem(otherChildObject) as TreeViewItem;
                    // Children with no generated container are skipped, so their descendants are
                    // never searched and null can come back even though the item is in the data.
                    if (treeViewItem == null)
                    {
                        continue;
                    }

                    // Recursion returns the first match in item order.
                    treeViewItem = treeViewItem.GetTreeViewItemFromChildObject(childObject);
                    if (treeViewItem != null)
                    {
                        return treeViewItem;
                    }
                }

                return null;
            }
        }
    }
}
