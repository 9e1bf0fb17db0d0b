/*
 * Implements the ELDEZA_ROTATE_AROUND_CONNECTION_POINT command. It first resolves one selected
 * visible product instance, then asks for a point using the DWG view's scale, then asks for an
 * angle. All three values go to the repository commands client in a
 * RotateAroundConnectionPointCommand. Each step is a Try call, and the first one that fails ends
 * the command without sending anything. Resolving the selection is split out into
 * TryGetSelectedProductInstanceId.
 */
using Eldeza.CadCommands;
using Eldeza.CadCommands.Attributes;
using Eldeza.CadCommands.ExecutionValidator;
using Eldeza.CadPlatform;
using Eldeza.CadPlatform.CadInteropServicesExtensions;
using Eldeza.CadPlatform.Cookies;
using Eldeza.CadPlatform.Services;
using Eldeza.CadPlatform.Tasks;
using Eldeza.CadProjectDemo.Commands.CommandDescriptionProviders;
using Eldeza.CadProjectDemo.Commands.Resources;
using Eldeza.CadViewDocuments;
using Eldeza.CadViewEntities;
using Eldeza.Editor.Basic.Events.Rotating;
using Eldeza.ModelsRepository.DataCache.ProductViews;
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.RepositoryCommands.Base;
using Eldeza.RepositoryCommands.Client;

using Guard;

using Prisarix.Common.InternationalSystemOfUnits;
using Prisarix.Common.ValueObjects.Common;
using Prisarix.CadInterop.Commands;
using Prisarix.CadInterop.Objects.Primitives;
using Prisarix.CadInterop.Services;

using System;

using static Eldeza.CadCommands.CommandResultExtensions;

using OpenMode = Prisarix.CadInterop.Objects.Primitives.OpenMode;

namespace Eldeza.CadProjectDemo.Commands;

[ProjectDocumentCadCommand(
	"ELDEZA_COMMON", "ELDEZA_ROTATE_AROUND_CONNECTION_POINT", 
	typeof(RotateAroundConnectionPointCommandDescriptionProvider), ModalCadCommandType.Model)]
internal sealed class RotateAroundConnectionPointCadCommand : IProjectDocumentCommand
{
	private readonly IConcurrentRepositoryCommandsClient _commandsClient;
	private readonly IConcurrentModelProjectDocumentCommandExecutionValidator _validator;

	public RotateAroundConnectionPointCadCommand(
		IConcurrentRepositoryCommandsClient commandsClient,
		IConcurrentModelProjectDocumentCommandExecutionValidator validator)
	{
		ThrowIf.Argument.IsNull(validator, nameof(validator));
		ThrowIf.Argument.IsNull(commandsClient, nameof(commandsClient));

		_commandsClient = commandsClient;
		_validator = validator;
	}

	public bool CanExecute(ProjectDocumentCommandCanExecuteParameters canExecuteParameters, out string errorString)
	{
		return _validator.CanExecute(canExecuteParameters, out errorString);
	}

	public async CadTask InvokeAsync(
		CadCommandEnvironmentProvider provider,
		ProjectDocumentCommandParameters parameters)
	{
		ThrowIf.Argument.IsNull(provider, nameof(provider));
		ThrowIf.Argument.IsNull(parameters, nameof(parameters));

		// The object is resolved before any point or angle is requested, so a failed selection
		// skips both prompts.
		if (!TryGetSelectedProductInstanceId(
				provider.CadEnvironment,
				parameters.Document,
				out var productInstanceId))
		{
			return;
		}

		// The scale from the DWG view entry is passed to TryGetPoint along with the document when
		// the position is picked.
		var scale = parameters.DwgViewDataEntry.GetDwgScaleOrDefault();

		var environment = provider.CadEnvironment;
		var inputManager = environment.InputManager;
		if (!inputManager.TryGetPoint(
				parameters.Document,
				scale,
				Strings.SelectConnectionPoint,
				out var connectionPointPosition,
				out _))
		{
			return;
		}

		// The angle is read only after a point has been picked, and it goes into the command
		// unchanged.
		if (!inputManager.TryGetAngle(Strings.Angle, out var angle))
		{
			return;
		}

		var commandResult = await _commandsClient
			.ExecuteCommandAsync(
				new RotateAroundConnectionPointCommand(
					productInstanceId,
					connectionPointPosition,
					angle))
			.ContinueOnCadThread();
		
		commandResult.HandleCommandOutput(provider.CadEnvironment.InputManager);
	}
	
	/// <summary>
	/// Returns false with productInstanceId left as ProductInstanceId.Empty if any step fails: no
	/// object selected, an object that does not open for read as a SpaceRigidViewEntity, or an
	/// entity that is not an instance of a visible product.
	/// </summary>
	private static Boolean TryGetSelectedProductInstanceId(
		CadEnvironment environment,
		CadDocumentCookie currentDocument,
		out ProductInstanceId productInstanceId)
	{
		productInstanceId = ProductInstanceId.Empty;

		if (!currentDocument.SelectionSetManager.TrySelectOneTopLevelEntityIfNotSelected(
				Strings.SelectObject, out var cadDbObjectId))
		{
			return false;
		}

		var openCadObjectService = environment.OpenCadObjectService;
		if (!openCadObjectService.TryOpen(cadDbObjectId, OpenMode.ForRead, out SpaceRigidViewEntity? entity))
		{
			return false;
		}

		// The cookie made from the opened entity is disposed when the method returns, after the
		// product check and the id read that use the entity.
		using var entityCookie = entity.ToCookie();
		if (!entity.IsEntityAnInstanceOfVisibleProduct(out var productViewRepresentation))
		{
			return false;
		}

		// The id comes from the product view representation found by the check, not from the CAD
		// object id.
		productInstanceId = productViewRepresentation.Id.GetProductInstanceId();
		return true;
	}
}
