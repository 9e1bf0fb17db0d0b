/*
 * Rejects column names that are empty or that a WPF Binding will not accept as its path.
 */
using System.Windows.Data;
using Prisarix.Common.Guard;
using Eldeza.Core.Container.Attributes;
using Eldeza.Core.Container.LifetimeScopes;
using Eldeza.TableView.Visualization.Implementation.TreeItems;
using Eldeza.TableView.Visualization.Implementation.Resources;
using Prisarix.Extensions;

namespace Eldeza.TableView.Visualization.Implementation.TreeItemValidators
{
    [InstancePerRequest(typeof(IProjectLifetimeTag))]
    internal sealed class UnsupportedColumnNameErrorProvider : ITableViewColumnErrorProvider
    {
        public bool DoesTreeItemHaveError(TableViewColumnTreeItem treeItem, out string error)
        {
            Guard.ThrowIf.Argument.IsNull(treeItem, nameof(treeItem));

            var columnName = treeItem.ColumnName;

            // The emptiness check comes first, so an empty name gets its own message and never
            // reaches the Binding test.
            if (columnName.IsEmpty())
            {
                error = Strings.EmptyColumnNameError;
                return true;
            }

            return IsNameNotSupportedByBinding(columnName, out error);
        }

        private static bool IsNameNotSupportedByBinding(string name, out string error)
        {
            try
            {
                // The Binding is created only to test the name and is discarded at once.
                _ = new Binding(name);
                error = string.Empty;
                return false;
            }
            catch (InvalidOperationException exception)
            {
                error = Strings.ColumnNameIsNotSupportedDueToUnexpectedReason(exception.Message);
                return true;
            }
        }
    }
}
