/*
 * Base for product item commands that apply only to products in the trash can category. It is the
 * counterpart of the available model item base.
 */
using Eldeza.ModelsRepository.BasicData;
using Eldeza.ProjectExplorer.ViewModels.TreeItems;

namespace Eldeza.ProjectExplorer.ViewModels.ContextMenu;

public abstract class ProjectExplorerDeprecatedModelItemContextMenuCommandExecutor : ProjectExplorerTreeItemContextMenuCommandExecutor<ProductItem>
{
    protected abstract bool CanExecuteImpl(ProductItem item);

    protected override bool CanExecute(ProductItem item)
    {
        Guard.ThrowIf.Argument.IsNull(item);
        // An item outside the trash can returns false without calling CanExecuteImpl.
        return item.Category.Equals(BuiltInCategories.TrashCan) && CanExecuteImpl(item);
    }

    //Keep the same visibility modifier for derived classes
    protected ProjectExplorerDeprecatedModelItemContextMenuCommandExecutor() { }
}
