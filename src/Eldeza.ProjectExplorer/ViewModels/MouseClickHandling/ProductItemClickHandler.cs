/*
 * Handles a click on a product tree item according to its category. Components and constructions
 * are opened in a 3D view through a repository command, and the command output's error handling
 * reports through an error notification. Every other category goes to the edit-template handlers,
 * in list order, and each one whose CanExecute accepts the item is awaited before the next is
 * checked, so one click may run several handlers or none.
 */
namespace Eldeza.ProjectExplorer.ViewModels.MouseClickHandling
{
    using System.Collections.Generic;
    using System.Threading.Tasks;
    using Eldeza.Editor.Basic.Events.Views;
    using Eldeza.ModelsRepository.BasicData;
    using Eldeza.Notification;
    using Eldeza.ProjectExplorer.ViewModels.TreeItems;
    using Eldeza.ProjectExplorer.ViewModels.EditTemplateHandling;
    using Eldeza.ProjectExplorer.ViewModels.TreeItems.ProductTemplateHandling;
    using Eldeza.RepositoryCommands.Base;
    using Eldeza.RepositoryCommands.Client;
    using Prisarix.Collections.WriteProtected.ReadOnly.List;

    [global::Eldeza.Core.Container.Attributes.InstancePerRequestAttribute(typeof(global::Eldeza.Core.Container.LifetimeScopes.IApplicationLifetimeTag))]
    internal sealed class ProductItemClickHandler : global::Eldeza.ProjectExplorer.ViewModels.MouseClickHandling.IProductItemClickHandler
    {
        private readonly global::Eldeza.EventBroker.IConcurrentEventPublisher _eventPublisher;
        private readonly IConcurrentRepositoryCommandsClient _commandsClient;
        /// <summary>
        /// List order is the order in which handlers are checked and run.
        /// </summary>
        private readonly IReadOnlyList<IEditTemplateHandler> _editTemplateHandlers;

        public ProductItemClickHandler(
            global::Eldeza.EventBroker.IConcurrentEventPublisher eventPublisher,
            IConcurrentRepositoryCommandsClient commandsClient,
            IReadOnlyList<IEditTemplateHandler> editTemplateHandlers)
        {
            global::Guard.ThrowIf.Argument.IsNull(eventPublisher, nameof(eventPublisher));
            global::Guard.ThrowIf.Argument.IsNull(editTemplateHandlers, nameof(editTemplateHandlers));
            global::Guard.ThrowIf.Argument.IsNull(commandsClient, nameof(commandsClient));

            this._commandsClient = commandsClient;
            this._editTemplateHandlers = editTemplateHandlers;
            this._eventPublisher = eventPublisher;
        }

        public async Task ExecuteAsync(global::Eldeza.ProjectExplorer.ViewModels.TreeItems.ProductItem productItem)
        {
            global::Guard.ThrowIf.Argument.IsNull(productItem, nameof(productItem));

            if (productItem.Category.Equals(BuiltInCategories.Components) ||
                productItem.Category.Equals(BuiltInCategories.Constructions))
            {
                var command = new Open3DViewCommand(productItem.Id);
                // ConfigureAwait(false) means the rest of the method may continue off the calling
                // context, so code after this await must not touch context-bound state.
                var output = await this._commandsClient.ExecuteCommandAsync(command).ConfigureAwait(false);

                // PrintError is passed as the callback that receives error text from the command
                // output.
                output.HandleCommandOutput(PrintError);
            }
            else
            {
                // Handlers are checked one at a time, so a later handler's CanExecute sees the
                // item only after earlier matching handlers have finished.
                foreach (var editTemplateHandler in this._editTemplateHandlers.ToReadOnly())
                {
                    if (editTemplateHandler.CanExecute(productItem))
                    {
                        // An exception from one handler ends the loop, so the handlers after it
                        // are not run.
                        await editTemplateHandler.ExecuteAsync(productItem.Id).ConfigureAwait(false);
                    }
                }
            }
        }

        private void PrintError(string error)
        {
            // Errors reach the user as Error-level notifications through the same publisher this
            // handler was given.
            this._eventPublisher.PublishNotification(error, NotificationLevel.Error);
        }
    }
}
