/*
 * Adds one point to the contour of a view clip reference that the user picks. The entity already
 * selected is used, or the user is asked to pick one. It is then resolved to its clip reference
 * representation, and a jig previews the contour with the cursor inserted. The accepted point is
 * sent to the model repository as a command. Cancelling or failing at any of these steps ends the
 * command without sending anything.
 */
using Eldeza.CadCommands;
using Eldeza.CadCommands.Attributes;
using Eldeza.CadCommands.ExecutionValidator;
using Eldeza.CadCommands.Utils;
using Eldeza.CadPlatform;
using Eldeza.CadPlatform.CadInteropServicesExtensions;
using Eldeza.CadPlatform.Tasks;
using Eldeza.CadProjectDemo.Commands.CommandDescriptionProviders;
using Eldeza.CadProjectDemo.Commands.Resources;
using Eldeza.CadViewDocuments;
using Eldeza.CadViewEntities.TemporaryEntity;
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.RepositoryCommands.Base;
using Eldeza.RepositoryCommands.Client;
using Prisarix.CadInterop.Commands;
using Prisarix.CadInterop.Objects.Primitives;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using static Eldeza.RepositoryCommands.Client.CommandOutputExtensions;
using ClipReferenceCommands = Eldeza.Editor.Basic.Events.ViewReferences;

namespace Eldeza.CadProjectDemo.Commands.ViewReferences
{
	/// <summary>
	/// Команда добавления точки в контур компоновки отсечения вида.
	/// </summary>
	[ProjectDocumentCadCommand(
		"ELDEZA_COMMON",
		"ELDEZA_ADD_POINT_TO_VIEW_CLIP_REFERENCE",
		typeof(AddPointToViewClipReferenceCommandDescriptionProvider),
		ModalCadCommandType.ActiveDocumentAny)]
	internal sealed class AddPointToViewClipReferenceCadCommand : IProjectDocumentCommand
	{
		private readonly IConcurrentRepositoryCommandsClient _commandsClient;
		private readonly IConcurrentTemporaryViewRepresentationMediatorFactory _viewRepresentationMediatorFactory;
		/// <summary>
		/// Decides whether the command is available; CanExecute forwards to it and returns its
		/// answer and error string unchanged.
		/// </summary>
		private readonly IConcurrentDocumentationSheetProjectDocumentCommandExecutionValidator _validator;

		/// <summary>
		/// Конструктор.
		/// </summary>
		/// <remarks>
		/// Внедрение зависимостей выполняется с помощью механизма внедрения конструктора, реализованного
		/// в <see cref="Eldeza.Application"/> с привлечением генератора <see cref="Eldeza.Container"/> кода для
		/// исполнения инициализации команды.
		/// </remarks>
		/// <param name="commandsClient">
		/// Объект, выполняющий команды над репозиторием модели.
		/// </param>
		/// <param name="viewRepresentationMediatorFactory">
		/// Фабрика создания объектов-посредников между временными объектами, создаваемыми при выполнении
		/// команды на CAD платформе, и соответствующими объектами, хранимыми в репозитории модели.
		/// </param>
		/// <param name="validator">
		/// Вспомогательный объект, выполняющий проверку возможности выполнения команды.
		/// </param>
		public AddPointToViewClipReferenceCadCommand(
			IConcurrentRepositoryCommandsClient commandsClient,
			IConcurrentTemporaryViewRepresentationMediatorFactory viewRepresentationMediatorFactory,
			IConcurrentDocumentationSheetProjectDocumentCommandExecutionValidator validator)
		{
			Guard.ThrowIf.Argument.IsNull(commandsClient, nameof(commandsClient));
			Guard.ThrowIf.Argument.IsNull(viewRepresentationMediatorFactory, nameof(viewRepresentationMediatorFactory));
			Guard.ThrowIf.Argument.IsNull(validator, nameof(validator));

			_commandsClient = commandsClient;
			_viewRepresentationMediatorFactory = viewRepresentationMediatorFactory;
			_validator = validator;
		}

		/// <inheritdoc />
		public bool CanExecute(ProjectDocumentCommandCanExecuteParameters canExecuteParameters, [NotNullWhen(returnValue: false)] out string? errorString)
			=> _validator.CanExecute(canExecuteParameters, out errorString);

		/// <inheritdoc />
		public CadTask InvokeAsync(CadCommandEnvironmentProvider provider, ProjectDocumentCommandParameters parameters)
		{
			Guard.ThrowIf.Argument.IsNull(provider, nameof(provider));
			Guard.ThrowIf.Argument.IsNull(parameters, nameof(parameters));

			// A cancelled or failed pick ends the command with nothing changed.
			if (!parameters.Document.SelectionSetManager.TrySelectOneTopLevelEntityIfNotSelected(Strings.SelectEntity, out ObjectId selectedEntityId))
			{
				return CadTask.CompletedTask;
			}

			ViewClipReferenceRepresentation? representation;
			// The picked entity may be of another kind; only a view clip reference can take a
			// point, so any other entity ends the command silently.
			if (!ViewRepresentationProvider.TryGetViewRepresentation<ViewClipReferenceRepresentation>(provider.CadEnvironment.OpenCadObjectService, selectedEntityId, out representation))
			{
				return CadTask.CompletedTask;
			}

			// The using declaration disposes the jig on every return below, both when the point
			// pick is cancelled and after the command is sent.
			using var jig = new AddPointToViewClipReferenceJig(provider.CadEnvironment, parameters, _viewRepresentationMediatorFactory, representation);

			// Blocks until the user picks a point or cancels; the jig reports success only for a
			// normal drag status, and the point is passed on as the jig returns it.
			if (!jig.TryAcquirePoint(parameters.Document, out Prisarix.Common.ValueObjects.Common.Position3D point))
			{
				return CadTask.CompletedTask;
			}

			// The command is addressed by the family id of the representation's id and is sent
			// without awaiting it, so no result is read here and the method returns a completed
			// task either way.
			_commandsClient.SendCommand(new ClipReferenceCommands.AddPointToViewClipReferenceCommand(representation.Id.GetFamilyId(), point));

			return CadTask.CompletedTask;
		}
	}
}
