/*
 * Context menu command that renames a family. It is offered only when the item's family data is
 * cached and editable. Running it shows a rename dialog prefilled with the current name. On
 * confirmation it sends one update command carrying the cache id and the new name.
 */
using Eldeza.ContextMenu;
using Eldeza.Core.Container.LifetimeScopes;
using Eldeza.Core.Wpf;
using Eldeza.Editor.Basic.Events.Families;
using Eldeza.ModelsRepository.BasicData;
using Eldeza.ModelsRepository.DataCache;
using Eldeza.ProjectExplorer.ViewModels.TreeItems;
using Eldeza.ProjectExplorer.Views;
using Eldeza.RepositoryCommands.Client;
using System.Threading.Tasks;
using System.Windows;

namespace Eldeza.ProjectExplorer.ViewModels.ContextMenu;

[ContextMenuCommand(typeof(RenameFamilyCommandDescriptor), typeof(IProjectLifetimeTag))]
public sealed class RenameFamilyCommandExecutor : SingleObjectContextMenuCommandExecutor<FamilyTreeItem>, IFamilyContextMenuCommandExecutor
{
    private readonly IModalWindowService _modalWindowService;
    private readonly IConcurrentRepositoryCommandsClient _commandsClient;

    public RenameFamilyCommandExecutor(IModalWindowService modalWindowService, IConcurrentRepositoryCommandsClient commandsClient)
    {
        Guard.ThrowIf.Argument.IsNull(commandsClient);
        Guard.ThrowIf.Argument.IsNull(modalWindowService);

        _modalWindowService = modalWindowService;
        _commandsClient = commandsClient;
    }

    protected override bool CanExecute(FamilyTreeItem item)
    {
        Guard.ThrowIf.Argument.IsNull(item);

        // TryGetData must succeed before IsEditable is read, because the && stops at a failed
        // lookup.
        return item.FamilyDataCache.TryGetData(out IFamilyFacadeData? familyData)
            && familyData.IsEditable;
    }

    protected override Task ExecuteAsync(FamilyTreeItem item, Window? parent)
    {
        Guard.ThrowIf.Argument.IsNull(item);

        // Execution needs only cached data, since editability is checked in CanExecute. Without
        // cached data, no dialog is shown.
        if (item.FamilyDataCache.TryGetData(out IFamilyFacadeData? data))
        {
            var viewModel = new RenameOptionViewModel(data.Name);

            var view = new RenameOptionWindow(viewModel);

            var dialogResult = _modalWindowService.ShowDialogOnOwner(view);

            // Only an explicit true result sends the command; any other result leaves the name
            // unchanged.
            if (dialogResult == true)
                _commandsClient.SendCommand(new UpdateCustomOptionInfoCommand(item.FamilyDataCache.Id, viewModel.NewName));
        }

        return Task.CompletedTask;
    }
}
