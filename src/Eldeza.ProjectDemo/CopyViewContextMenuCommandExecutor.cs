/*
 * Offers a context-menu command that copies a Dwg view by sending a CopyViewCommand with the view
 * item's id, with no dialog. CanExecute requires IDwgViewData and excludes three template and
 * construction categories.
 */
namespace Eldeza.ProjectDemo;

using Eldeza.ContextMenu;
using Eldeza.Core.Container.LifetimeScopes;
using Eldeza.Editor.Basic.Events.Views;
using Eldeza.ModelsRepository.BasicData;
using Eldeza.ModelsRepository.DataCache.ProductViews;
using Eldeza.ProjectExplorer.ViewModels.ContextMenu;
using Eldeza.ProjectExplorer.ViewModels.TreeItems;
using Eldeza.RepositoryCommands.Base;
using Eldeza.RepositoryCommands.Client;
using Prisarix.Common.Guard;
using System.Threading.Tasks;
using static Eldeza.ModelsRepository.BasicData.BuiltInCategories;

[ContextMenuCommand(typeof(CopyViewContextMenuCommandDescriptor), typeof(IProjectLifetimeTag))]
public sealed class CopyViewContextMenuCommandExecutor : ProjectExplorerTreeItemContextMenuCommandExecutor<ViewItem>
{
    private readonly IConcurrentRepositoryCommandsClient _commandsClient;

    public CopyViewContextMenuCommandExecutor(IConcurrentRepositoryCommandsClient commandsClient)
    {
        Guard.ThrowIf.Argument.IsNull(commandsClient);
        _commandsClient = commandsClient;
    }

    protected override bool CanExecute(ViewItem item)
    {
        Guard.ThrowIf.Argument.IsNull(item);

        // For example, a view item with IDwgViewData in the LeaderTemplates, DwgViewTemplates or
        // Constructions category returns false, while the same data in Components returns true.
        return (item.ViewData is IDwgViewData) &&
            !item.Category.Equals(DwgViewTemplates) &&
            !item.Category.Equals(LeaderTemplates) &&
            !item.Category.Equals(Constructions);
    }

    protected override Task ExecuteAsync(ViewItem item)
    {
        Guard.ThrowIf.Argument.IsNull(item);

        // The send is not awaited, so the returned task is already complete.
        _commandsClient.SendCommand(new CopyViewCommand(item.Id));

        return Task.CompletedTask;
    }
}
