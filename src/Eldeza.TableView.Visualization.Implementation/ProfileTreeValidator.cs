/*
 * Runs error checks over a template configuration tree from the bottom up, so that children are
 * checked before their parent.
 */
using Eldeza.TemplateConfigurationTreeView;

namespace Eldeza.TableView.Visualization.Implementation;

internal static class ProfileTreeValidator
{
    internal static void ValidateTree(this ICheckableForErrorsTemplateConfigurationTreeViewItem rootItem)
    {
        Guard.ThrowIf.Argument.IsNull(rootItem, nameof(rootItem));

        var nodes = new Stack<ICheckableForErrorsTemplateConfigurationTreeViewItem>();
        var processedItems = new HashSet<ICheckableForErrorsTemplateConfigurationTreeViewItem>();
        nodes.Push(rootItem);

        // An item stays on the stack while its children are pushed, and its subtree is finished
        // the second time it is on top. Example: a root R with children A and B is checked in the
        // order B, A, R.
        while (nodes.TryPeek(out var currentItem))
        {
            if (processedItems.Add(currentItem))
            {
                foreach (var child in currentItem.GetCheckableItems())
                {
                    nodes.Push(child);
                }

                continue;
            }

            nodes.Pop();

            currentItem.CheckForOwnErrors();
            currentItem.CheckForChildrenErrors();
        }
    }
}
