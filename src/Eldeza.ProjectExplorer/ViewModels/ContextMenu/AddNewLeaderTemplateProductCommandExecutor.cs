/*
 * Creates a leader template through a dedicated modal window, not a name prompt. It works on
 * Template category hierarchy items. On execution it opens a nested lifetime and asks the factory
 * for a view model bound to that lifetime. It wraps the view model in a NewLeaderTemplateWindow
 * and shows it through the modal window service. A CreateLeaderTemplateCommand with the entered
 * name and leader type is sent only when the dialog result is true.
 */
using Eldeza.Container;
using Eldeza.ContextMenu;
using Eldeza.Core.Container.LifetimeScopes;
using Eldeza.Core.Wpf;
using Eldeza.Editor.Basic.Events.Product;
using Eldeza.ModelsRepository.BasicData;
using Eldeza.ProjectExplorer.ViewModels.TreeItems;
using Eldeza.ProjectExplorer.Views;
using Eldeza.RepositoryCommands.Client;
using Prisarix.Common.Guard;
using System;
using System.Threading.Tasks;

namespace Eldeza.ProjectExplorer.ViewModels.ContextMenu;

[ContextMenuCommand(typeof(AddNewLeaderTemplateProductCommandDescriptor), typeof(IProjectLifetimeTag))]
public sealed class AddNewLeaderTemplateProductCommandExecutor : ProjectExplorerTreeItemContextMenuCommandExecutor<ProjectExplorerHierarchyTreeItem>
{
    /// <summary>
    /// Parent lifetime from which each execution derives its own child lifetime.
    /// </summary>
    private readonly ILifetime _lifetime;
    private readonly IConcurrentRepositoryCommandsClient _commandsClient;
    private readonly IModalWindowService _modalWindowService;
    private readonly IFactory<IConcurrentNewLeaderTemplateViewModel> _newLeaderTemplateViewModelFactory;

    public AddNewLeaderTemplateProductCommandExecutor(ILifetime lifetime, IConcurrentRepositoryCommandsClient commandsClient, IModalWindowService modalWindowService, IFactory<IConcurrentNewLeaderTemplateViewModel> newLeaderTemplateViewModelFactory)
    {
        Guard.ThrowIf.Argument.IsNull(commandsClient, nameof(commandsClient));
        Guard.ThrowIf.Argument.IsNull(modalWindowService, nameof(modalWindowService));
        Guard.ThrowIf.Argument.IsNull(lifetime, nameof(lifetime));
        Guard.ThrowIf.Argument.IsNull(newLeaderTemplateViewModelFactory, nameof(newLeaderTemplateViewModelFactory));

        _lifetime = lifetime;
        _commandsClient = commandsClient;
        _modalWindowService = modalWindowService;
        _newLeaderTemplateViewModelFactory = newLeaderTemplateViewModelFactory;
    }

    protected override bool CanExecute(ProjectExplorerHierarchyTreeItem item)
    {
        Guard.ThrowIf.Argument.IsNull(item, nameof(item));

        return item.Category.Equals(BuiltInCategories.Template);
    }

    protected override Task ExecuteAsync(ProjectExplorerHierarchyTreeItem item)
    {
        // The child lifetime limits the view model to one dialog. Disposing it at the end of the
        // using block releases what the factory attached to it, whether the dialog was confirmed
        // or not.
        using (var nestedLifetime = _lifetime.CreateLifetime())
        {
            var viewModel = _newLeaderTemplateViewModelFactory.Create(nestedLifetime);
            var newLeaderTemplateWindow = new NewLeaderTemplateWindow(viewModel);
            // Compared with true, so any other result sends nothing.
            if (_modalWindowService.ShowDialogOnOwner(newLeaderTemplateWindow) == true)
            {
                // The view model is read inside the using block, so its values are taken before
                // the nested lifetime is disposed.
                _commandsClient.SendCommand(
                    new CreateLeaderTemplateCommand(viewModel.TemplateProductName, viewModel.LeaderType));
            }

            return Task.CompletedTask;
        }
    }
}
