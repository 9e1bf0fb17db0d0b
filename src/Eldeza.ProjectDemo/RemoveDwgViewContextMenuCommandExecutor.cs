/*
 * Deletes a Dwg view chosen in the project explorer by sending a RemoveDwgViewCommand with the
 * item's id. The command is registered with the project lifetime tag. It is offered only for Dwg
 * views outside three built-in categories.
 */
using Eldeza.ContextMenu;
using Eldeza.Core.Container.LifetimeScopes;
using Eldeza.Editor.Basic.Events.Views;
using Eldeza.ModelsRepository.BasicData;
using Eldeza.ModelsRepository.DataCache.ProductViews;
using Eldeza.ProjectExplorer.ViewModels.ContextMenu;
using Eldeza.ProjectExplorer.ViewModels.TreeItems;
using Eldeza.RepositoryCommands.Client;
using Prisarix.Common.Guard;

namespace Eldeza.ProjectDemo
{
    [ContextMenuCommand(typeof(RemoveDwgViewContextMenuCommandDescriptor), lifetimeTag: typeof(IProjectLifetimeTag))]
    public sealed class RemoveDwgViewContextMenuCommandExecutor : ProjectExplorerTreeItemContextMenuCommandExecutor<ViewItem>
    {
        private readonly IConcurrentRepositoryCommandsClient _commandsClient;

        public RemoveDwgViewContextMenuCommandExecutor(IConcurrentRepositoryCommandsClient commandsClient)
        {
            ThrowIf.Argument.IsNull(commandsClient, nameof(commandsClient));
            _commandsClient = commandsClient;
        }

        protected override bool CanExecute(ViewItem item)
        {
            ThrowIf.Argument.IsNull(item, nameof(item));
            // All four conditions must hold. A Dwg view in DwgViewTemplates, LeaderTemplates or
            // Constructions is excluded; for example, a Dwg view filed under LeaderTemplates makes
            // this return false.
            return item.ViewData is IDwgViewData &&
                !item.Category.Equals(BuiltInCategories.DwgViewTemplates) &&
                !item.Category.Equals(BuiltInCategories.LeaderTemplates) &&
                !item.Category.Equals(BuiltInCategories.Constructions);
        }

        protected override Task ExecuteAsync(ViewItem item)
        {
            ThrowIf.Argument.IsNull(item, nameof(item));
            var command = new RemoveDwgViewCommand(item.Id);
            // The command is sent without waiting for its outcome, so the returned task is already
            // complete.
            _commandsClient.SendCommand(command);
            return Task.CompletedTask;
        }
    }
}
