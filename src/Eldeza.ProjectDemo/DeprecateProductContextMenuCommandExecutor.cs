/*
 * Applies the deprecate behaviour of DeprecateProductContextMenuCommandExecutorBase to every
 * product item outside the DocumentationSets category, under the delete-product descriptor.
 */
namespace Eldeza.ProjectDemo;

using Eldeza.ContextMenu;
using Eldeza.Core.Container.LifetimeScopes;
using Eldeza.Core.Wpf;
using Eldeza.ModelsRepository.BasicData;
using Eldeza.ModelsRepository.DataCache;
using Eldeza.ProjectExplorer.ViewModels.TreeItems;
using Eldeza.RepositoryCommands.Client;
using Prisarix.Common.Guard;
using static Eldeza.ModelsRepository.BasicData.BuiltInCategories;

[ContextMenuCommand(typeof(DeprecateProductContextMenuCommandDescriptor), typeof(IProjectLifetimeTag))]
public sealed class DeprecateProductContextMenuCommandExecutor : DeprecateProductContextMenuCommandExecutorBase
{
    /// <summary>
    /// These checks run only after the base constructor has already received the same arguments.
    /// </summary>
    public DeprecateProductContextMenuCommandExecutor(
        IConcurrentRepositoryCommandsClient commandsClient, IModalWindowService modalWindowService, IConcurrentDataCache<IProductData> productDataCache) : base(commandsClient, modalWindowService, productDataCache)
    {
        Guard.ThrowIf.Argument.IsNull(commandsClient);
        Guard.ThrowIf.Argument.IsNull(modalWindowService);
        Guard.ThrowIf.Argument.IsNull(productDataCache);
    }

    protected override bool CanExecuteImpl(ProductItem item)
    {
        Guard.ThrowIf.Argument.IsNull(item);

        // Documentation sets are left to DeprecateDocumentationSetContextMenuCommandExecutor,
        // which accepts exactly that category. An item in Components, for example, returns true
        // here.
        return !item.Category.Equals(DocumentationSets);
    }
}
