/*
 * Implements the ELDEZA_REVERSE_CONNECTION_POINT_NORMAL CAD command. The user picks a top-level
 * instance entity whose single drawable family is an ISpaceConnectionPoint. The entry's id is
 * wrapped in a ProductInstanceId and sent as a ReverseConnectionPointNormalCommand through the
 * repository commands client, and the result is then passed to the input manager. Whether the
 * command may run is decided only by the injected validator.
 */
using Eldeza.CadCommands;
using Eldeza.CadCommands.Attributes;
using Eldeza.CadCommands.ExecutionValidator;
using Eldeza.CadPlatform;
using Eldeza.CadPlatform.Tasks;
using Eldeza.CadProjectDemo.Commands.CommandDescriptionProviders;
using Eldeza.CadProjectDemo.Commands.Resources;
using Eldeza.CadViewDocuments;
using Eldeza.Editor.Basic.Events.ConnectionPoint;
using Eldeza.ModelsRepository.BasicData;
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.RepositoryCommands.Base;
using Eldeza.RepositoryCommands.Client;
using Prisarix.CadInterop.Commands;
using Prisarix.CadInterop.Objects.Primitives;

using Guard;

using static Eldeza.CadCommands.CommandResultExtensions;

namespace Eldeza.CadProjectDemo.Commands;

/// <summary>
/// The command name here is the same string that ReverseConnectionPointNormalCommandBuilder puts on
/// its context-menu item.
/// </summary>
[ProjectDocumentCadCommand(
	"ELDEZA_COMMON", "ELDEZA_REVERSE_CONNECTION_POINT_NORMAL", 
	typeof(ReverseConnectionPointNormalCommandDescriptionProvider), ModalCadCommandType.Model)]
internal sealed class ReverseConnectionPointNormalCadCommand : IProjectDocumentCommand
{
	private readonly IConcurrentRepositoryCommandsClient _commandsClient;
	private readonly IConcurrentModelProjectDocumentCommandExecutionValidator _validator;

	public ReverseConnectionPointNormalCadCommand(
		IConcurrentRepositoryCommandsClient commandsClient,
		IConcurrentModelProjectDocumentCommandExecutionValidator validator)
	{
		// Both dependencies are checked before either is stored, so construction stops at the
		// first null argument.
		ThrowIf.Argument.IsNull(validator, nameof(validator));
		ThrowIf.Argument.IsNull(commandsClient, nameof(commandsClient));

		_commandsClient = commandsClient;
		_validator = validator;
	}

	public bool CanExecute(ProjectDocumentCommandCanExecuteParameters canExecuteParameters, out string errorString)
	{
		return _validator.CanExecute(canExecuteParameters, out errorString);
	}

	public async CadTask InvokeAsync(CadCommandEnvironmentProvider provider, ProjectDocumentCommandParameters parameters)
	{
		ThrowIf.Argument.IsNull(provider, nameof(provider));
		ThrowIf.Argument.IsNull(parameters, nameof(parameters));

		var currentDocument = parameters.Document;

		var environment = provider.CadEnvironment;
		// If the selection fails, the command returns with no repository call and no output
		// handling.
		if (!currentDocument.TrySelectTopLevelInstanceEntityWithInnerSingleDrawableFamily<ISpaceConnectionPoint>(
				environment.OpenCadObjectService,
				Strings.SelectConnectionPoint,
				out var dataCacheEntry))
		{
			return;
		}

		// The selected cache entry's id is used directly as the product instance id in the
		// repository command.
		var productInstanceId = new ProductInstanceId(dataCacheEntry.Id);

		var commandResult = await _commandsClient
			.ExecuteCommandAsync(new ReverseConnectionPointNormalCommand(productInstanceId))
			.ContinueOnCadThread();
		
		// The result is not inspected here and goes to HandleCommandOutput whatever it contains.
		commandResult.HandleCommandOutput(provider.CadEnvironment.InputManager);
	}
}
