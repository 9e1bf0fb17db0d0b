/*
 * Lets the user pick a connection point in a project document and enter an angle, then sends a
 * repository command that rotates that point about its normal by that angle. CanExecute passes the
 * decision to the injected validator. InvokeAsync checks its arguments, prompts for the selection
 * and then the angle, and stops quietly if either prompt fails or the angle is zero. Otherwise it
 * awaits the repository client and reports the output.
 */
using Eldeza.CadCommands;
using Eldeza.CadCommands.Attributes;
using Eldeza.CadCommands.ExecutionValidator;
using Eldeza.CadPlatform;
using Eldeza.CadPlatform.Tasks;
using Eldeza.CadProjectDemo.Commands.CommandDescriptionProviders;
using Eldeza.CadProjectDemo.Commands.Resources;
using Eldeza.CadViewDocuments;
using Eldeza.ModelsRepository.BasicData;
using Eldeza.ModelsRepository.DataCache;
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.RepositoryCommands.Base;
using Eldeza.RepositoryCommands.Client;

using Guard;

using Prisarix.Common.ValueObjects.Common;
using Prisarix.CadInterop.Commands;

using static Eldeza.CadCommands.CommandResultExtensions;
using Eldeza.Editor.Basic.Events.ConnectionPoint;

namespace Eldeza.CadProjectDemo.Commands;

/// <summary>
/// The attribute gives the command's group and command names and the type that supplies its
/// description.
/// </summary>
[ProjectDocumentCadCommand(
	"ELDEZA_COMMON", "ELDEZA_ROTATE_CONNECTION_POINT_AROUND_NORMAL", 
	typeof(RotateConnectionPointAroundNormalCommandDescriptionProvider), ModalCadCommandType.Model)]
internal sealed class RotateConnectionPointAroundNormalCadCommand : IProjectDocumentCommand
{
	/// <summary>
	/// The constructor rejects null for both dependencies, so the methods use them without further
	/// checks.
	/// </summary>
	private readonly IConcurrentRepositoryCommandsClient _commandsClient;
	private readonly IConcurrentModelProjectDocumentCommandExecutionValidator _validator;

	public RotateConnectionPointAroundNormalCadCommand(
		IConcurrentRepositoryCommandsClient commandsClient,
		IConcurrentModelProjectDocumentCommandExecutionValidator validator)
	{
		ThrowIf.Argument.IsNull(validator, nameof(validator));
		ThrowIf.Argument.IsNull(commandsClient, nameof(commandsClient));

		_commandsClient = commandsClient;
		_validator = validator;
	}

	/// <summary>
	/// The validator's verdict and error string are returned unchanged, because this class adds no
	/// rules of its own.
	/// </summary>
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
		// The same selection rule as reversing the normal: one top-level instance whose single
		// drawable family is a connection point; a cancel ends the command.
		if (!currentDocument.TrySelectTopLevelInstanceEntityWithInnerSingleDrawableFamily<ISpaceConnectionPoint>(
				environment.OpenCadObjectService,
				Strings.SelectConnectionPoint,
				out var dataCacheEntry))
		{
			return;
		}

		var inputManager = environment.InputManager;
		// If the angle prompt returns false, the command ends before any repository command is
		// built.
		if (!inputManager.TryGetAngle(Strings.Angle, out var angle))
		{
			return;
		}

		// A zero rotation changes nothing, so no repository command is sent and no result is
		// shown.
		if (angle.Equals(Angle.Zero))
		{
			return;
		}

		// The id of the selected cache entry identifies the product instance that the repository
		// command rotates.
		var productInstanceId = new ProductInstanceId(dataCacheEntry.Id);

		// Resuming on the CAD thread is required before the result is reported through the input
		// manager.
		var commandResult = await _commandsClient
			.ExecuteCommandAsync(new RotateConnectionPointAroundNormalCommand(productInstanceId, angle))
			.ContinueOnCadThread();
		
		// The command does not branch on the result itself. Whatever the repository returned is
		// passed on in this single call.
		commandResult.HandleCommandOutput(provider.CadEnvironment.InputManager);
	}
}
