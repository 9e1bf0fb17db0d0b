/*
 * Copies any product item except documentation sets. The copy action comes from
 * CopyProductCommandExecutorBase, and this class supplies only the availability rule.
 */
using Eldeza.ContextMenu;
using Eldeza.Core.Container.LifetimeScopes;
using Eldeza.ModelsRepository.BasicData;
using Eldeza.ProjectExplorer.Resources;
using Eldeza.ProjectExplorer.ViewModels.TreeItems;
using Eldeza.RepositoryCommands.Client;
using Prisarix.Common.Guard;

namespace Eldeza.ProjectExplorer.ViewModels.ContextMenu;

[ContextMenuCommand(typeof(CopyProductCommandDescriptor), typeof(IProjectLifetimeTag))]
public sealed class CopyProductCommandExecutor : CopyProductCommandExecutorBase
{
    public CopyProductCommandExecutor(IConcurrentRepositoryCommandsClient commandsClient) : base(commandsClient)
    {
        Guard.ThrowIf.Argument.IsNull(commandsClient, nameof(commandsClient));
    }

    protected override bool CanExecuteImpl(ProductItem item)
    {
        Guard.ThrowIf.Argument.IsNull(item, nameof(item));

        // Excludes DocumentationSets, which CopyDocumentationSetCommandExecutor handles instead.
        return !item.Category.Equals(BuiltInCategories.DocumentationSets);
    }
}
