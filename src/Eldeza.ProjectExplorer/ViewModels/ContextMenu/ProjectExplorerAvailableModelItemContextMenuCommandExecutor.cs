/*
 * Base for product item commands that must never apply to products in the trash can category.
 */
using Eldeza.ModelsRepository.BasicData;
using Eldeza.ProjectExplorer.ViewModels.TreeItems;

namespace Eldeza.ProjectExplorer.ViewModels.ContextMenu;

public abstract class ProjectExplorerAvailableModelItemContextMenuCommandExecutor : ProjectExplorerTreeItemContextMenuCommandExecutor<ProductItem>
{
    protected abstract bool CanExecuteImpl(ProductItem item);

    protected override bool CanExecute(ProductItem item)
    {
        Guard.ThrowIf.Argument.IsNull(item);
        // The category test runs first, so CanExecuteImpl is never called for a trash can item.
        return !item.Category.Equals(BuiltInCategories.TrashCan) && CanExecuteImpl(item);
    }

    //Keep the same visibility modifier for derived classes
    protected ProjectExplorerAvailableModelItemContextMenuCommandExecutor() { }
}
