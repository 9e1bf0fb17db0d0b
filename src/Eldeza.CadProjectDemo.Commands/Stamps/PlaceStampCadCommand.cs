/*
 * Lets the user pick a point on a documentation sheet's drawing and asks the model repository to
 * insert a stamp there. Whether the command is available is decided entirely by the injected sheet
 * validator. InvokeAsync prompts for the point and builds a PlaceStampCommand for the current view
 * with an unrotated transformation at that point. It then sends the command through the repository
 * commands client and shows any failure as a warning notification. The project explorer context
 * menu starts this command by its Id.
 */
using Eldeza.CadCommands;
using Eldeza.CadCommands.Attributes;
using Eldeza.CadCommands.ExecutionValidator;
using Eldeza.CadPlatform;
using Eldeza.CadPlatform.Services;
using Eldeza.CadPlatform.Tasks;
using Eldeza.ContextMenu;
using Eldeza.EventBroker;
using Eldeza.ModelsRepository.DataCache.ProductViews;
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.RepositoryCommands.Base;
using Eldeza.RepositoryCommands.Client;
using Eldeza.CadProjectDemo.Commands.CommandDescriptionProviders;
using Eldeza.CadProjectDemo.Commands.Resources;
using Eldeza.Editor.Basic.Events.Documentation;
using Prisarix.CadInterop.Commands;
using Prisarix.Common.ValueObjects.Common;
using Eldeza.ModelsRepository.DataCache.Documentation;
using Eldeza.Notification;

namespace Eldeza.CadProjectDemo.Commands.Stamps
{
	/// <summary>
	/// Представляет команду, запрашивающую у репозитория вставку
	/// основной надписи в выделенный лист документации.
	/// </summary>
	[ProjectDocumentCadCommand(
		GroupId,
		Id,
		typeof(PlaceStampCommandDescriptionProvider),
		ModalCadCommandType.ByKeyboard)]
	internal sealed class PlaceStampCadCommand: IProjectDocumentCommand
	{
		public const string GroupId = "ELDEZA_COMMON";
		/// <summary>
		/// The project explorer context menu executor passes this constant to
		/// SendCommandToViewDocument, so both places stay in step.
		/// </summary>
		public const string Id = "ELDEZA_PLACE_STAMP";

		private readonly IConcurrentRepositoryCommandsClient _commandsClient;
		private readonly IConcurrentEventPublisher _eventPublisher;
		private readonly IConcurrentDocumentationSheetProjectDocumentCommandExecutionValidator _validator;

		public PlaceStampCadCommand(
			IConcurrentRepositoryCommandsClient commandsClient,
			IConcurrentEventPublisher eventPublisher,
			IConcurrentDocumentationSheetProjectDocumentCommandExecutionValidator validator)
		{
			// Each dependency is checked here, so a null dependency fails at construction rather
			// than inside a later command run.
			Guard.ThrowIf.Argument.IsNull(validator, nameof(validator));
			Guard.ThrowIf.Argument.IsNull(eventPublisher, nameof(eventPublisher));
			Guard.ThrowIf.Argument.IsNull(commandsClient, nameof(commandsClient));

			_commandsClient = commandsClient;
			_eventPublisher = eventPublisher;
			_validator = validator;
		}

		/// <inheritdoc/>
		public bool CanExecute(
			ProjectDocumentCommandCanExecuteParameters canExecuteParameters,
			out string errorString)
		{
			// The command has no checks of its own: both the answer and the error text come only
			// from the validator.
			return _validator.CanExecute(canExecuteParameters, out errorString);
		}

		/// <inheritdoc/>
		public async CadTask InvokeAsync(CadCommandEnvironmentProvider provider, ProjectDocumentCommandParameters parameters)
		{
			Guard.ThrowIf.Argument.IsNull(parameters, nameof(parameters));
			Guard.ThrowIf.Argument.IsNull(provider, nameof(provider));

			CadEnvironment environment = provider.CadEnvironment;
			InputManager inputManager = environment.InputManager;

			// The prompt is given the view's drawing scale. If no point is obtained, for example
			// because the user cancels, the method returns and nothing is sent to the repository.
			if (!inputManager.TryGetPoint(
				parameters.Document,
				(double)parameters.DwgViewDataEntry.GetDwgScaleOrDefault(),
				Strings.SelectInsertionPoint,
				out Position3D insertionPoint,
				out _))
			{
				return;
			}

			// Only the origin comes from the user. The axes are the world X, Y and Z axes, so the
			// stamp is inserted without rotation.
			var command = new PlaceStampCommand(
				parameters.ViewId,
				new TransformationMatrix(
					insertionPoint,
					Vector3.XAxis,
					Vector3.YAxis,
					Vector3.ZAxis));
			// The await resumes through ContinueOnCadThread, so the result handling below runs on
			// the CAD thread.
			ICommandResult<IFallibleCommandOutput<EmptyOutput>>? commandResult = await _commandsClient
				.ExecuteCommandAsync(command)
				.ContinueOnCadThread();

			// Repository errors are not thrown. HandleCommandOutput passes the error to the
			// callback, which publishes it as a warning notification.
			commandResult.HandleCommandOutput(error => _eventPublisher.PublishNotification(error, NotificationLevel.Warning));
		}
	}
}
