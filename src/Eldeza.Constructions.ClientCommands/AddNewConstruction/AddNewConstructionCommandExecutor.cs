/*
 * Handles the add-construction context-menu command. The command is offered only on the
 * constructions category item. It shows a modal dialog backed by a view model created in a nested
 * lifetime, and if the user confirms, it sends a CreateConstructionCommand built from the dialog's
 * values to the repository commands client. Failures and warnings in the command output are then
 * shown through the shared reporting helper.
 */
using System.Threading.Tasks;
using Eldeza.Constructions.Commands;
using Eldeza.Container;
using Eldeza.EventBroker;
using Eldeza.ProjectExplorer.ViewModels.ContextMenu;
using Eldeza.ProjectExplorer.ViewModels.TreeItems;
using Eldeza.ContextMenu;
using Eldeza.Core.Container.LifetimeScopes;
using Eldeza.ModelsRepository.BasicData;
using Eldeza.RepositoryCommands.Base;
using Eldeza.RepositoryCommands.Client;
using Eldeza.Core.Wpf;

namespace Eldeza.Constructions.ClientCommands.AddNewConstruction
{
    /// <summary>
    /// Pairs this executor with its descriptor type and with IProjectLifetimeTag.
    /// </summary>
    [ContextMenuCommand(typeof(AddNewConstructionCommandDescriptor), typeof(IProjectLifetimeTag))]
    internal sealed class AddNewConstructionCommandExecutor : ProjectExplorerTreeItemContextMenuCommandExecutor<ProjectExplorerHierarchyTreeItem>
    {
        private readonly ILifetime _lifetime;
        private readonly IConcurrentRepositoryCommandsClient _commandsClient;
        private readonly IModalWindowService _modalWindowService;
        private readonly IConcurrentEventPublisher _eventPublisher;
        private readonly IFactory<IConcurrentCreateConstructionViewModel> _viewModelFactory;

        public AddNewConstructionCommandExecutor(
            ILifetime lifetime,
            IConcurrentRepositoryCommandsClient commandsClient,
            IModalWindowService modalWindowService,
            IConcurrentEventPublisher eventPublisher,
            IFactory<IConcurrentCreateConstructionViewModel> viewModelFactory)
        {
            Guard.ThrowIf.Argument.IsNull(lifetime, nameof(lifetime));
            Guard.ThrowIf.Argument.IsNull(commandsClient, nameof(commandsClient));
            Guard.ThrowIf.Argument.IsNull(modalWindowService, nameof(modalWindowService));
            Guard.ThrowIf.Argument.IsNull(eventPublisher, nameof(eventPublisher));
            Guard.ThrowIf.Argument.IsNull(viewModelFactory, nameof(viewModelFactory));

            _lifetime = lifetime;
            _commandsClient = commandsClient;
            _modalWindowService = modalWindowService;
            _eventPublisher = eventPublisher;
            _viewModelFactory = viewModelFactory;
        }

        protected override bool CanExecute(ProjectExplorerHierarchyTreeItem item)
        {
            Guard.ThrowIf.Argument.IsNull(item, nameof(item));

            // True only for the item whose category equals the built-in constructions category;
            // any other hierarchy item gets false.
            return item.Category.Equals(BuiltInCategories.Constructions);
        }

        protected override async Task ExecuteAsync(ProjectExplorerHierarchyTreeItem item)
        {
            // The nested lifetime owns the view model created below. The using declaration
            // disposes it when the method ends, which is after the command has run, so the view
            // model stays usable until its values are read.
            using var nestedLifetime = _lifetime.CreateLifetime();

            var createConstructionViewModel = _viewModelFactory.Create(nestedLifetime);

            // Any result other than true, including false or null, returns without sending a
            // command.
            if (_modalWindowService.ShowDialogOnOwner(new AddNewConstructionWindow(createConstructionViewModel)) != true)
                return;

            var command = new CreateConstructionCommand(
                createConstructionViewModel.Kind,
                createConstructionViewModel.ConstructionName,
                createConstructionViewModel.ConstructionNumber);

            // ConfigureAwait(true) resumes on the captured context, so the reporting call below,
            // which uses the modal window service, runs back on the context the command started
            // on.
            var commandOutput = await _commandsClient.ExecuteCommandAsync(command).ConfigureAwait(true);
            CommandFailureReporting.ShowFailureOrNotifyWarnings(commandOutput, _modalWindowService, _eventPublisher);
        }
    }
}
