/*
 * Limits the deprecate behaviour of DeprecateProductContextMenuCommandExecutorBase to product
 * items in the DocumentationSets category and pairs it with the documentation-set descriptor.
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

[ContextMenuCommand(typeof(DeprecateDocumentationSetContextMenuCommandDescriptor), typeof(IProjectLifetimeTag))]
internal sealed class DeprecateDocumentationSetContextMenuCommandExecutor : DeprecateProductContextMenuCommandExecutorBase
{
    /// <summary>
    /// The base constructor receives these dependencies before the null checks in this body run.
    /// </summary>
    public DeprecateDocumentationSetContextMenuCommandExecutor(
        IConcurrentRepositoryCommandsClient commandsClient, IModalWindowService modalWindowService, IConcurrentDataCache<IProductData> productDataCache) : base(commandsClient, modalWindowService, productDataCache)
    {
        Guard.ThrowIf.Argument.IsNull(commandsClient);
        Guard.ThrowIf.Argument.IsNull(modalWindowService);
        Guard.ThrowIf.Argument.IsNull(productDataCache);
    }

    protected override bool CanExecuteImpl(ProductItem item)
    {
        Guard.ThrowIf.Argument.IsNull(item);

        // This is the exact opposite of DeprecateProductContextMenuCommandExecutor's check, so
        // every category matches one of the two executors and never both.
        return item.Category.Equals(DocumentationSets);
    }
}
