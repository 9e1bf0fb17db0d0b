/*
 * Reports a column reflection item whose visible post-summation mask references a counter id that
 * the item's group counters provider does not offer.
 */
using Prisarix.Common.Guard;
using Eldeza.Core.Container.Attributes;
using Eldeza.Core.Container.LifetimeScopes;
using Eldeza.TableView.Visualization.Implementation.TreeItems;
using Eldeza.TableView.Visualization.Implementation.Resources;

namespace Eldeza.TableView.Visualization.Implementation.TreeItemValidators
{
    [InstancePerRequest(typeof(IProjectLifetimeTag))]
    internal sealed class PostSummationMaskHasMissedCountersErrorProvider : ITableViewColumnReflectionErrorProvider
    {
        private readonly ITableViewDataFromTreeItemExtractor _tableViewDataExtractor;

        public PostSummationMaskHasMissedCountersErrorProvider(ITableViewDataFromTreeItemExtractor tableViewDataExtractor)
        {
            Guard.ThrowIf.Argument.IsNull(tableViewDataExtractor, nameof(tableViewDataExtractor));
            _tableViewDataExtractor = tableViewDataExtractor;
        }

        public bool DoesTreeItemHaveError(TableViewColumnReflectionTreeItem treeItem, out string error)
        {
            Guard.ThrowIf.Argument.IsNull(treeItem, nameof(treeItem));

            // A hidden post-summation mask is skipped, so unknown counters in it go unreported
            // until it is shown.
            if (!treeItem.PostSummationMaskVisibility)
            {
                error = string.Empty;
                return false;
            }

            // Only the post-summation mask's CounterIds are checked here, and an empty list
            // passes. The main mask's counters are checked separately and report a different
            // message.
            if (!ValidatorHelper.AreAllCountersValid(
                treeItem.PostSummationMask.PostSummationMask.CounterIds,
                _tableViewDataExtractor.GetTableViewGroupCountersProvider(treeItem)))
            {
                error = Strings.PostsummationMaskContainsAnUnknownCounter;
                return true;
            }

            error = string.Empty;
            return false;
        }
    }
}
