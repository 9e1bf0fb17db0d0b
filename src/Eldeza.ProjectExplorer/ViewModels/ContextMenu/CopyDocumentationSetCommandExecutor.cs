/*
 * Copies documentation sets. It reuses the copy action of CopyProductCommandExecutorBase and adds
 * only the rule that the item must belong to the DocumentationSets category.
 */
using Eldeza.ContextMenu;
using Eldeza.Core.Container.LifetimeScopes;
using Eldeza.ModelsRepository.BasicData;
using Eldeza.ProjectExplorer.Resources;
using Eldeza.ProjectExplorer.ViewModels.TreeItems;
using Eldeza.RepositoryCommands.Client;
using Prisarix.Common.Guard;

namespace Eldeza.ProjectExplorer.ViewModels.ContextMenu;

[ContextMenuCommand(typeof(CopyDocumentationSetCommandDescriptor), typeof(IProjectLifetimeTag))]
internal sealed class CopyDocumentationSetCommandExecutor : CopyProductCommandExecutorBase
{
    public CopyDocumentationSetCommandExecutor(IConcurrentRepositoryCommandsClient commandsClient) : base(commandsClient)
    {
        Guard.ThrowIf.Argument.IsNull(commandsClient, nameof(commandsClient));
    }

    protected override bool CanExecuteImpl(ProductItem item)
    {
        Guard.ThrowIf.Argument.IsNull(item, nameof(item));

        // The exact complement of CopyProductCommandExecutor's rule, so for any item reaching this
        // check exactly one of the two copy executors returns true.
        return item.Category.Equals(BuiltInCategories.DocumentationSets);
    }
}
