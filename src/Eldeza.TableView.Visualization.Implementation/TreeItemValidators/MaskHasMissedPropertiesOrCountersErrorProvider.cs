/*
 * Checks that every identifier a column reflection item's mask refers to is known. Plain property
 * identifiers and every identifier in each nested property hierarchy are tested against the client
 * property info provider. Counter identifiers are checked against the counters of the item's
 * group, which the tree item data extractor supplies. The check stops at the first unknown
 * identifier.
 */
using Prisarix.Common.Guard;
using Eldeza.Core.Container.Attributes;
using Eldeza.Core.Container.LifetimeScopes;
using Eldeza.FamiliesExplorer.Interfaces;
using Eldeza.TableView.DataProvider;
using Eldeza.TableView.Visualization.Implementation.TreeItems;
using Eldeza.TableView.Visualization.Implementation.Resources;
using Eldeza.ModelsRepository.DataProvider;
using Prisarix.Collections.WriteProtected.ReadOnly.List;

namespace Eldeza.TableView.Visualization.Implementation.TreeItemValidators
{
    [InstancePerRequest(typeof(IProjectLifetimeTag))]
    internal sealed class MaskHasMissedPropertiesOrCountersErrorProvider : ITableViewColumnReflectionErrorProvider
    {
        private readonly IConcurrentClientPropertyInfoProvider _propertyInfoProvider;
        private readonly ITableViewDataFromTreeItemExtractor _tableViewDataExtractor;

        public MaskHasMissedPropertiesOrCountersErrorProvider(
            IConcurrentClientPropertyInfoProvider propertyInfoProvider,
            ITableViewDataFromTreeItemExtractor tableViewDataExtractor)
        {
            Guard.ThrowIf.Argument.IsNull(tableViewDataExtractor, nameof(tableViewDataExtractor));
            Guard.ThrowIf.Argument.IsNull(propertyInfoProvider, nameof(propertyInfoProvider));
            _propertyInfoProvider = propertyInfoProvider;
            _tableViewDataExtractor = tableViewDataExtractor;
        }

        public bool DoesTreeItemHaveError(TableViewColumnReflectionTreeItem treeItem, out string error)
        {
            Guard.ThrowIf.Argument.IsNull(treeItem, nameof(treeItem));

            var tableViewMask = treeItem.MaskOfTreeItem.Mask;
            // Property identifiers are checked before counters, so a mask with both kinds of
            // problem reports only the unknown-parameter message.
            foreach (var propertyIdentifier in tableViewMask.PropertyIdentifiers)
            {
                if (!_propertyInfoProvider.IsIdentifierValid(propertyIdentifier))
                {
                    error = Strings.MaskContainsAnUnknownParameter;
                    return true;
                }
            }

            foreach (var nestedPropertyIdentifier in tableViewMask.NestedPropertyIdentifiers)
            {
                // Each level of the hierarchy is tested, not just the last, so a nested path fails
                // if any step along it is unknown.
                foreach (var identifier in nestedPropertyIdentifier.IdentifiersHierarchy)
                {
                    if (!_propertyInfoProvider.IsIdentifierValid(identifier))
                    {
                        error = Strings.MaskContainsAnUnknownParameter;
                        return true;
                    }
                }
            }

            // Counters go through ValidatorHelper, where an empty counter list always passes. The
            // group counters are fetched only when every property identifier is valid.
            if (!ValidatorHelper.AreAllCountersValid(
                tableViewMask.CounterIdentifiers,
                _tableViewDataExtractor.GetTableViewGroupCountersProvider(treeItem)))
            {
                error = Strings.MaskContainsAnUnknownCounter;
                return true;
            }

            error = string.Empty;
            return false;
        }
    }
}
