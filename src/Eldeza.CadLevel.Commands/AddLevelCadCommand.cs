/*
 * Runs the add-level CAD command. CanExecute defers to the execution validator. InvokeAsync builds
 * a view model for the target product, shows a modal window to choose a level product and enter a
 * number and name, then asks the user for an installation point. It sends an AddLevelCommand
 * through the repository commands client. On success it clears the document's selection and
 * publishes a selection change naming the new product instance; errors become error notifications.
 * Each invocation runs in its own child async lifetime, which also scopes the view model.
 */
using Eldeza.CadCommands;
using Eldeza.CadCommands.Attributes;
using Eldeza.CadCommands.ExecutionValidator;
using Eldeza.CadLevel.Commands.ViewModels;
using Eldeza.CadLevel.Commands.Views;
using Eldeza.CadPlatform.Tasks;
using Eldeza.CadViewDocuments;
using Eldeza.Container;
using Eldeza.Core.Container.LifetimeScopes;
using Eldeza.Core.Wpf;
using Eldeza.Editor.Basic.Events.Levels;
using Eldeza.EventBroker;
using Eldeza.ModelsRepository.BasicData;
using Eldeza.ModelsRepository.DataCache.ProductViews;
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.Notification;
using Eldeza.ProductCategorization.Data;
using Eldeza.ProductSelectionSet;
using Eldeza.RepositoryCommands.Client;
using Prisarix.CadInterop.Commands;
using Prisarix.Common.ValueObjects.Common;
using System.Threading.Tasks;
using System.Windows;
using Prisarix.Extensions;

namespace Eldeza.CadLevel.Commands
{
    /// <summary>
    /// CAD command registered under the name "Eldeza_AddStorey"; the context menu executor invokes
    /// it by this same string, so renaming one requires renaming the other.
    /// </summary>
    [ProjectDocumentCadCommand(
        "ELDEZA_COMMON",
        "Eldeza_AddStorey",
        typeof(AddLevelCommandDescriptionProvider),
        ModalCadCommandType.ExclusiveMode)]
    public sealed class AddLevelCadCommand : IProjectDocumentCommand
    {
        private readonly IAsyncLifetime _lifetime;
        private readonly IModalWindowService _modalWindowService;
        private readonly IConcurrentRepositoryCommandsClient _commandsClient;
        private readonly IConcurrentEventPublisher _eventPublisher;
        private readonly IFactory<ModelId, IConcurrentAddLevelViewModel> _addLevelViewModelFactory;
        private readonly IConcurrentModelProjectDocumentCommandExecutionValidator _validator;

        public AddLevelCadCommand(
            IAsyncLifetime lifetime,
            IModalWindowService modalWindowService,
            IConcurrentRepositoryCommandsClient commandsClient,
            IConcurrentEventPublisher eventPublisher,
            IFactory<ModelId, IConcurrentAddLevelViewModel> addLevelViewModelFactory,
            IConcurrentModelProjectDocumentCommandExecutionValidator validator)
        {
            Guard.ThrowIf.Argument.IsNull(validator, nameof(validator));
            Guard.ThrowIf.Argument.IsNull(addLevelViewModelFactory, nameof(addLevelViewModelFactory));
            Guard.ThrowIf.Argument.IsNull(eventPublisher, nameof(eventPublisher));
            Guard.ThrowIf.Argument.IsNull(commandsClient, nameof(commandsClient));
            Guard.ThrowIf.Argument.IsNull(modalWindowService, nameof(modalWindowService));
            Guard.ThrowIf.Argument.IsNull(lifetime, nameof(lifetime));

            _lifetime = lifetime;
            _modalWindowService = modalWindowService;
            _commandsClient = commandsClient;
            _eventPublisher = eventPublisher;
            _validator = validator;
            _addLevelViewModelFactory = addLevelViewModelFactory;
        }

        /// <summary>
        /// Whether the command is offered depends only on the shared project-document validator.
        /// </summary>
        public bool CanExecute(
            ProjectDocumentCommandCanExecuteParameters canExecuteParameters,
            out string errorString)
            => _validator.CanExecute(canExecuteParameters, out errorString);

        public async CadTask InvokeAsync(
            CadCommandEnvironmentProvider provider,
            ProjectDocumentCommandParameters parameters)
        {
            Guard.ThrowIf.Argument.IsNull(provider, nameof(provider));
            Guard.ThrowIf.Argument.IsNull(parameters, nameof(parameters));

            // A fresh child lifetime is created for each run, and the view model is created with
            // it. The await using disposes it on every exit path, including the early returns.
            var lifetime = _lifetime.CreateAsyncLifetime();
            await using var configuredLifetime = lifetime.ConfigureAwait(false);

            var addLevelViewModel = _addLevelViewModelFactory.Create(lifetime, parameters.ProductId);
            // When no product carries the level option, a message goes to the command line and the
            // window is never shown.
            if (addLevelViewModel.AllLevelProducts.IsEmpty())
            {
                var modalProvider = provider.CadEnvironment.InputManager;
                modalProvider.Print(Resources.Strings.NoComponentsFoundContainingLevelOption);
                return;
            }

            var addLevelWindow = new AddLevelWindow(addLevelViewModel);
            var result = _modalWindowService.ShowDialogOnOwner(addLevelWindow);

            // ShowDialog returns a nullable bool, so both false and null (window closed without
            // confirming) end the command.
            if (result != true)
            {
                return;
            }

            // The drawing's scale, or a default, is passed to the point prompt below.
            var scaleDwg = parameters.DwgViewDataEntry.GetDwgScaleOrDefault();

            var ip = provider.CadEnvironment.InputManager;
            // If the user cancels point picking, nothing is sent to the repository.
            if (!ip.TryGetPoint(
                    parameters.Document,
                    scaleDwg,
                    Resources.Strings.SelectInstallationPoin,
                    out var installationPoint,
                    out _))
            {
                return;
            }

            var selectedLevelProduct = addLevelViewModel.SelectedLevelProduct;
            // SelectedLevelProduct is nullable in the view model, so a missing selection throws
            // here instead of failing inside the command.
            Guard.ThrowIf.Variable.IsNull(selectedLevelProduct, nameof(selectedLevelProduct));

            // The level is placed at the picked point with its axes aligned to the world X, Y and
            // Z axes, so it has no rotation. Number and name are passed as the strings the user
            // typed.
            var levelCommand = new AddLevelCommand(
                parameters.ProductId,
                selectedLevelProduct.RepositoryObjectId.ModelId,
                parameters.ViewId,
                new TransformationMatrix(installationPoint, Vector3.XAxis, Vector3.YAxis, Vector3.ZAxis),
                addLevelViewModel.LevelNumber,
                addLevelViewModel.LevelName);

            // ContinueOnCadThread resumes on the CAD thread, so the document selection calls below
            // run there.
            var commandResult =
                await _commandsClient
                    .ExecuteCommandAsync(levelCommand)
                    .ContinueOnCadThread();

            // A failed result is handed to PrintError. Only a successful result with a
            // ProductInstanceId changes the selection.
            if (commandResult.TryGetAndHandleCommandOutput(PrintError, out ProductInstanceId productId))
            {
                parameters.Document.ClearSelectionSet();
                var args = new SelectionSetChangedEventArgs(productId.AsUntyped(), this);
                // The event is published with typeof(object) as the sender type and this command
                // as its source.
                _eventPublisher.Publish(typeof(object), args);
            }
        }

        /// <summary>
        /// Used as the error callback for the command result.
        /// </summary>
        private void PrintError(string error) => _eventPublisher.PublishNotification(error, NotificationLevel.Error);
    }
}
