/*
 * Runs the shared flow behind the "add documentation register" CAD commands, from the menu
 * parameters to executing a repository command. Subclasses only supply the table placement
 * commands; everything else lives here. CanExecute hands the check to the sheet validator.
 * InvokeAsync takes the menu parameters and checks that they name the set that owns the current
 * view. It then lets the placement jig build a repository command and executes it through the
 * commands client. Failures are reported as error notifications through the event publisher.
 */
using Eldeza.CadCommands;
using Eldeza.CadCommands.ExecutionValidator;
using Eldeza.CadContextMenu.MenuCommandParameters;
using Eldeza.CadPlatform;
using Eldeza.CadPlatform.Tasks;
using Eldeza.CadProjectDemo.Commands.Resources;
using Eldeza.CadProjectDemo.Commands.Tables;
using Eldeza.EventBroker;
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.Notification;
using Eldeza.RepositoryCommands.Base;
using Eldeza.RepositoryCommands.Client;

namespace Eldeza.CadProjectDemo.Commands.Documentation
{
    /// <summary>
    /// Abstract base for CAD commands that place a documentation register table; the placement
    /// commands passed in by a subclass decide which register is placed.
    /// </summary>
    internal abstract class AddDocumentationRegisterCadCommandBase : IProjectDocumentCommand
    {
        private readonly IConcurrentRepositoryCommandsClient _commandsClient;
        private readonly IConcurrentMenuCommandParametersManager _parametersManager;
        private readonly IConcurrentEventPublisher _eventPublisher;
        private readonly IConcurrentDocumentationSheetProjectDocumentCommandExecutionValidator _validator;
        private readonly IConcurrentTablePlacementJig _placementJig;
        /// <summary>
        /// Handed to the jig on every invocation; this is the only per-subclass dependency.
        /// </summary>
        private readonly ITablePlacementCommands _placementCommands;

        /// <summary>
        /// All six dependencies are required; a null argument throws before any field is set.
        /// </summary>
        protected AddDocumentationRegisterCadCommandBase
            (IConcurrentRepositoryCommandsClient commandsClient,
             IConcurrentMenuCommandParametersManager parametersManager,
             IConcurrentEventPublisher eventPublisher,
             IConcurrentDocumentationSheetProjectDocumentCommandExecutionValidator validator,
             IConcurrentTablePlacementJig placementJig,
             ITablePlacementCommands placementCommands)
        {
            Guard.ThrowIf.Argument.IsNull(placementCommands);
            Guard.ThrowIf.Argument.IsNull(placementJig);
            Guard.ThrowIf.Argument.IsNull(validator);
            Guard.ThrowIf.Argument.IsNull(eventPublisher);
            Guard.ThrowIf.Argument.IsNull(parametersManager);
            Guard.ThrowIf.Argument.IsNull(commandsClient);

            _commandsClient = commandsClient;
            _parametersManager = parametersManager;
            _eventPublisher = eventPublisher;
            _validator = validator;
            _placementJig = placementJig;
            _placementCommands = placementCommands;
        }

        /// <summary>
        /// Whether the command is available is decided entirely by the validator, which also
        /// supplies the error text.
        /// </summary>
        public bool CanExecute(ProjectDocumentCommandCanExecuteParameters canExecuteParameters, out string errorString)
        {
            return this._validator.CanExecute(canExecuteParameters, out errorString); 
        }

        public async CadTask InvokeAsync(CadCommandEnvironmentProvider provider, ProjectDocumentCommandParameters parameters)
        {
            Guard.ThrowIf.Argument.IsNull(parameters);
            Guard.ThrowIf.Argument.IsNull(provider);

            // The parameters must have been deposited by the context-menu executor before the
            // command runs; without them the command reports an error and stops.
            if (!_parametersManager.TryPopParameters<AddDocumentationRegisterCadCommandParameters>(out var addParameters))
            {
                _eventPublisher.PublishNotification(Strings.DocumentationRegisterPlacedFromSetMenu, NotificationLevel.Error);

                return;
            }

            // The register may only go onto a sheet of the set it was requested for; for example,
            // a request for set A issued while a view of set B is active is rejected.
            if (addParameters.DocumentationSetId != parameters.ViewId.ModelId)
            {
                _eventPublisher.PublishNotification(Strings.DocumentationRegisterPlacedOnOwnSetSheet, NotificationLevel.Error);

                return;
            }

            // A false result ends the command without a notification, unlike the two checks above.
            if (!_placementJig.TryAcquire(provider.CadEnvironment, parameters, _placementCommands, out var command))
            {
                return;
            }

            // ContinueOnCadThread sets where the result handling below resumes after the
            // repository call completes.
            var result = await _commandsClient.ExecuteCommandAsync(command)
                .ContinueOnCadThread();

            // The command output itself is discarded; only an error reaches the user, as an
            // Error-level notification.
            result.TryGetAndHandleCommandOutput(error => PublishError(error), out _);

            void PublishError(string error)
            {
                _eventPublisher.PublishNotification(error, NotificationLevel.Error);
            }
        }
    }
}
