/*
 * Property filter node of the table view filter tree. Construction hands the property data,
 * converter, parent and expression to the template configuration base, and TryGetChildFilter
 * searches the node's children for a filter item.
 */
using Eldeza.CommonValueObjects.Editors;
using Eldeza.ModelsRepository.BasicData;
using Eldeza.TableView.Visualization.TreeItems;
using Eldeza.TemplateConfigurationTreeView.Items;

namespace Eldeza.TableView.Visualization.Implementation.TreeItems
{
    internal sealed class TableViewPropertyFilterTreeItem :
        TemplateConfigurationPropertyFilterItem<TableViewFilterTreeItem, TableViewPropertyFilterExpression>,
        ITableViewPropertyFilterTreeItem
    {
        public TableViewPropertyFilterTreeItem(
            IPropertyData propertyData,
            IPropertyFilterExpressionConverter<TableViewPropertyFilterExpression> filterExpressionConverter,
            TableViewFamilyFilterTreeItem parent,
            TableViewPropertyFilterExpression expression)
            : base(propertyData, filterExpressionConverter, parent, expression)
        {
            // These checks run only after the base constructor has already received the same
            // arguments.
            Guard.ThrowIf.Argument.IsNull(expression, nameof(expression));
            Guard.ThrowIf.Argument.IsNull(propertyData, nameof(propertyData));
            Guard.ThrowIf.Argument.IsNull(filterExpressionConverter, nameof(filterExpressionConverter));
            Guard.ThrowIf.Argument.IsNull(parent, nameof(parent));
        }

        /// <summary>
        /// The filter on the referenced object this property filter holds, if any.
        /// </summary>
        public bool TryGetChildFilter([System.Diagnostics.CodeAnalysis.NotNullWhen(true)] out TableViewFilterTreeItem? childFilter)
        {
            // With no filter child the result is null and false. More than one filter child makes
            // SingleOrDefault throw InvalidOperationException.
            childFilter = Children.OfType<TableViewFilterTreeItem>().SingleOrDefault();
            return childFilter is not null;
        }
    }
}
