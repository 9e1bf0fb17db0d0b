/*
 * Lets the user reorder a table view group's sorting columns in a modal dialog. TryProvide labels
 * each column id of the initial order with its name from the selected group and shows the dialog
 * over the owner window. When the dialog returns false, it reports the initial order unchanged;
 * otherwise it reports the reordered ids. In both cases the result is tied to the selected group
 * item.
 */
using System.Windows;
using Eldeza.Core.Container.Attributes;
using Eldeza.Core.Container.LifetimeScopes;
using Eldeza.Core.Wpf;
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.TableView.Visualization.TreeItems;
using Eldeza.TableView.Visualization.ViewModels;
using Prisarix.Collections.WriteProtected.Constant.List;
using Prisarix.StructLinq;

namespace Eldeza.TableView.Visualization.Implementation;

[InstancePerRequest(typeof(IApplicationLifetimeTag))]
internal sealed class TableViewColumnsSortingOrderProvider : ITableViewColumnsSortingOrderProvider
{
    private readonly IModalWindowService _windowService;
    private readonly ITableViewDataFromTreeItemExtractor _tableViewDataExtractor;

    public TableViewColumnsSortingOrderProvider(IModalWindowService windowService,
        ITableViewDataFromTreeItemExtractor tableViewDataExtractor)
    {
        Guard.ThrowIf.Argument.IsNull(tableViewDataExtractor, nameof(tableViewDataExtractor));
        Guard.ThrowIf.Argument.IsNull(windowService, nameof(windowService));

        _windowService = windowService;
        _tableViewDataExtractor = tableViewDataExtractor;
    }

    public bool TryProvide(Window ownerWindow, ConstantList<InstanceId> initialOrder,
        ITableViewGroupTreeItem selectedGroupTreeItem,
        out ColumnsSortingOrderOfTreeItem sortingOrderOfTreeItem)
    {
        Guard.ThrowIf.Argument.IsStructNotInitialized(initialOrder.IsValid, nameof(initialOrder));
        Guard.ThrowIf.Argument.IsNull(selectedGroupTreeItem, nameof(selectedGroupTreeItem));

        var columnsNames = _tableViewDataExtractor.GetColumns(selectedGroupTreeItem);

        // Ids without a matching column are labelled with the UnknownColumn resource but keep
        // their id, so they still take part in the reordering.
        var factory = new SetColumnsSortingOrderViewModel(initialOrder.Select( //
            column => new ColumnValue(columnsNames.TryGetValue(column,
                out var columnName)
                ? columnName
                : Resources.Strings.UnknownColumn, column)).ToList());

        var dialog = new SetColumnsSortingOrderDialog(factory);

        // Only a false result takes the cancel path; any other result reads the order back from
        // the view model.
        if (_windowService.ShowDialogOnOwner(dialog, ownerWindow) == false)
        {
            sortingOrderOfTreeItem = new ColumnsSortingOrderOfTreeItem(initialOrder, selectedGroupTreeItem);

            return false;
        }

        // The new order is the column ids of RangeValidValues, in that list's order.
        var modifiedOrder = factory.RangeValidValues.Select(static v => v.ColumnId).ToConstantList();
        sortingOrderOfTreeItem = new ColumnsSortingOrderOfTreeItem(modifiedOrder, selectedGroupTreeItem);

        return true;
    }
}
