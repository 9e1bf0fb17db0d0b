/*
 * Marks a column as erroneous when another item under the same parent table shape item has an
 * equal column name.
 */
using Prisarix.Common.Guard;
using Eldeza.Core.Container.Attributes;
using Eldeza.Core.Container.LifetimeScopes;
using Eldeza.TableView.Visualization.Implementation.TreeItems;
using Eldeza.TableView.Visualization.Implementation.Resources;
using Prisarix.Collections.WriteProtected.ReadOnly.List;

namespace Eldeza.TableView.Visualization.Implementation.TreeItemValidators
{
    [InstancePerRequest(typeof(IProjectLifetimeTag))]
    internal sealed class NonUniqueColumnNameErrorProvider : ITableViewColumnErrorProvider
    {
        public bool DoesTreeItemHaveError(TableViewColumnTreeItem treeItem, out string error)
        {
            Guard.ThrowIf.Argument.IsNull(treeItem, nameof(treeItem));

            // The item != treeItem test keeps the column from matching itself. string.Equals
            // compares ordinally and case-sensitively, so "Name" and "name" do not clash. Each of
            // two duplicate columns finds the other, so both get flagged.
            var thereIsAnotherColumnWithTheSameName = treeItem
                .GetParentOrThrow<TableShapeTreeItem>()
                .Items
                .ToReadOnly()
                .Any(item => item != treeItem && item.ColumnName.Equals(treeItem.ColumnName));

            error = thereIsAnotherColumnWithTheSameName ? Strings.ColumnNameIsNotUniqueError : string.Empty;

            return thereIsAnotherColumnWithTheSameName;
        }
    }
}
