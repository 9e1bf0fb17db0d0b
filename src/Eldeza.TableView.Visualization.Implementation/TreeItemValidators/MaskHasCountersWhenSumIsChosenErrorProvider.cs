/*
 * Rejects a column reflection item whose join type is Sum while its mask references any counter,
 * returning the localized prohibition message. In every other case it returns an empty error.
 */
using Prisarix.Common.Guard;
using Eldeza.Core.Container.Attributes;
using Eldeza.Core.Container.LifetimeScopes;
using Eldeza.TableView.DataProvider;
using Eldeza.TableView.Visualization.Implementation.TreeItems;
using Eldeza.TableView.Visualization.Implementation.Resources;
using Eldeza.ModelsRepository.BasicData.TableView;

namespace Eldeza.TableView.Visualization.Implementation.TreeItemValidators
{
    [InstancePerRequest(typeof(IProjectLifetimeTag))]
    internal sealed class MaskHasCountersWhenSumIsChosenErrorProvider : ITableViewColumnReflectionErrorProvider
    {
        public bool DoesTreeItemHaveError(TableViewColumnReflectionTreeItem treeItem, out string error)
        {
            Guard.ThrowIf.Argument.IsNull(treeItem, nameof(treeItem));

            // Both conditions must hold. Counters under any other join type pass, and so does a
            // Sum join whose mask has no counters.
            if (treeItem.JoinType == JoinType.Sum && treeItem.MaskOfTreeItem.Mask.CounterIdentifiers.Any())
            {
                error = Strings.ItIsProhibitedToUseCountersInAMask;
                return true;
            }

            error = string.Empty;
            return false;
        }
    }
}
