/*
 * Runs the show-product entry for a product-structure item by passing the item's product instance
 * id to the project-manager navigator.
 */
using System.Windows;
using Eldeza.ContextMenu;
using Eldeza.Product.Gui.ViewModels;
using Eldeza.ProductViewsNavigation;

namespace Eldeza.ProjectExplorer.ViewModels.ContextMenu;

[ContextMenuCommand(typeof(ShowProductCommandDescriptor), typeof(IProjectLifetimeTag))]
public sealed class ShowProductCommandExecutor : SingleObjectContextMenuCommandExecutor<ProductStructureItem>, IProductStructureContextMenuCommandExecutor
{
    private readonly IConcurrentProductInProjectManagerNavigator _productNavigator;

    public ShowProductCommandExecutor(IConcurrentProductInProjectManagerNavigator productNavigator)
    {
        Guard.ThrowIf.Argument.IsNull(productNavigator);

        _productNavigator = productNavigator;
    }

    protected override bool CanExecute(ProductStructureItem item)
    {
        Guard.ThrowIf.Argument.IsNull(item);

        // The entry is available only when the id is a product instance id and the navigator
        // reports it can show that instance. The && skips the navigator query when the first check
        // fails.
        return item.Id.IsProductInstanceId() && _productNavigator.CanShowProductForInstance(item.Id.GetProductInstanceId());
    }

    protected override Task ExecuteAsync(ProductStructureItem item, Window? parent)
    {
        Guard.ThrowIf.Argument.IsNull(item);

        // The navigation runs synchronously, so the returned task is already completed.
        _productNavigator.TryShowProductForInstance(item.Id.GetProductInstanceId());

        return Task.CompletedTask;
    }
}
