/*
 * Flags a visible separator that contains a special symbol with an invalid string representation.
 * The message names the Separator property and the offending text.
 */
using Prisarix.Common.Guard;
using Eldeza.Core.Container.Attributes;
using Eldeza.Core.Container.LifetimeScopes;
using Eldeza.TableView.Visualization.Implementation.TreeItems;
using Eldeza.ModelsRepository.BasicData;

namespace Eldeza.TableView.Visualization.Implementation.TreeItemValidators
{
    [InstancePerRequest(typeof(IProjectLifetimeTag))]
    internal sealed class SeparatorHasInvalidSpecialSymbolErrorProvider : ITableViewColumnReflectionErrorProvider
    {
        public bool DoesTreeItemHaveError(TableViewColumnReflectionTreeItem treeItem, out string error)
        {
            Guard.ThrowIf.Argument.IsNull(treeItem, nameof(treeItem));

            string separatorInvalidSpecialSymbolString;
            // The && short-circuits, so the separator of an item whose separator is hidden is
            // never inspected. Only the first invalid representation found is reported.
            if (treeItem.SeparatorVisibility
                && treeItem.Separator.TryGetFirstInvalidStringRepresentationOfSpecialSymbol(out separatorInvalidSpecialSymbolString))
            {
                error = Visualization.Resources.Strings.InvalidSpecialSymbolInProperty(
                    ModelsRepository.BasicData.Resources.Strings.Separator,
                    separatorInvalidSpecialSymbolString);
                return true;
            }

            error = string.Empty;
            return false;
        }
    }
}
