using Eldeza.ContextMenu;
using Eldeza.Product.Gui.ViewModels;

namespace Eldeza.ProjectExplorer.ViewModels.ContextMenu;

/// <summary>
/// Runs a context menu command of the product structure tree's items.
/// </summary>
public interface IProductStructureContextMenuCommandExecutor : IContextMenuCommandExecutor<ProductStructureItem>
{
}
