using Eldeza.CadCommands;
using Eldeza.CadCommands.Attributes;
using Eldeza.CadCommands.ExecutionValidator;
using Eldeza.CadContextMenu.MenuCommandParameters;
using Eldeza.CadPlatform;
using Eldeza.CadPlatform.Tasks;
using Eldeza.CadProjectDemo.Commands.CommandDescriptionProviders;
using Eldeza.CadProjectDemo.Commands.Resources;
using Eldeza.CadViewDocuments;
using Eldeza.CadViewEntities.TemporaryEntity;
using Eldeza.EventBroker;
using Eldeza.ModelsRepository.DataCache;
using Eldeza.ModelsRepository.DataCache.ProductViews;
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.Notification;
using Eldeza.RepositoryCommands.Base;
using Eldeza.RepositoryCommands.Client;
using Prisarix.CadInterop.Commands;
using Prisarix.Common.ValueObjects.Common;
using System.Diagnostics.CodeAnalysis;
using static Eldeza.RepositoryCommands.Client.CommandOutputExtensions;
using ClipReferenceCommands = Eldeza.Editor.Basic.Events.ViewReferences;

namespace Eldeza.CadProjectDemo.Commands.ViewReferences
{
	/// <summary>
	/// Команда размещения компоновки отсечения выбранного чертежа на текущем виде.
	/// </summary>
	[ProjectDocumentCadCommand(
		"ELDEZA_COMMON",
		"ELDEZA_ADD_VIEW_CLIP_REFERENCE",
		typeof(AddViewClipReferenceCommandDescriptionProvider),
		ModalCadCommandType.ActiveDocumentAny)]
	internal sealed class AddViewClipReferenceCadCommand : IProjectDocumentCommand
	{
		private readonly IConcurrentRepositoryCommandsClient _commandsClient;
		private readonly IConcurrentMenuCommandParametersManager _parametersManager;
		private readonly IConcurrentEventPublisher _eventPublisher;
		private readonly IConcurrentTemporaryViewRepresentationMediatorFactory _viewRepresentationMediatorFactory;
		private readonly IConcurrentClipSourceBlockProvider _clipSourceBlockProvider;
		private readonly IConcurrentInMemoryViewDatabaseHolder _viewDatabaseHolder;
		private readonly IConcurrentDataCache<ISpaceDwgViewData> _viewDataCache;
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
		/// <param name="parametersManager">
		/// Объект, служащий для передачи параметров между обработчиком команд контекстного меню и
		/// командой продолжения выполнения команды.
		/// </param>
		/// <param name="eventPublisher">
		/// Объект, выполняющий публикацию событий приложения.
		/// </param>
		/// <param name="viewRepresentationMediatorFactory">
		/// Фабрика создания объектов-посредников между временными объектами, создаваемыми при выполнении
		/// команды на CAD платформе, и соответствующими объектами, хранимыми в репозитории модели.
		/// </param>
		/// <param name="clipSourceBlockProvider">
		/// Объект, выполняющий инициализацию блока с определением отсекаемой области чертежа.
		/// </param>
		/// <param name="viewDatabaseHolder">
		/// Объект, выполняющий учет открытых в памяти процесса чертежей видов.
		/// </param>
		/// <param name="viewDataCache">
		/// Кэш данных видов чертежа.
		/// </param>
		/// <param name="validator">
		/// Вспомогательный объект, выполняющий проверку возможности выполнения команды.
		/// </param>
		public AddViewClipReferenceCadCommand(
			IConcurrentRepositoryCommandsClient commandsClient,
			IConcurrentMenuCommandParametersManager parametersManager,
			IConcurrentEventPublisher eventPublisher,
			IConcurrentTemporaryViewRepresentationMediatorFactory viewRepresentationMediatorFactory,
			IConcurrentClipSourceBlockProvider clipSourceBlockProvider,
			IConcurrentInMemoryViewDatabaseHolder viewDatabaseHolder,
			IConcurrentDataCache<ISpaceDwgViewData> viewDataCache,
			IConcurrentDocumentationSheetProjectDocumentCommandExecutionValidator validator)
		{
			Guard.ThrowIf.Argument.IsNull(validator, nameof(validator));
			Guard.ThrowIf.Argument.IsNull(eventPublisher, nameof(eventPublisher));
			Guard.ThrowIf.Argument.IsNull(parametersManager, nameof(parametersManager));
			Guard.ThrowIf.Argument.IsNull(commandsClient, nameof(commandsClient));
			Guard.ThrowIf.Argument.IsNull(viewRepresentationMediatorFactory, nameof(viewRepresentationMediatorFactory));
			Guard.ThrowIf.Argument.IsNull(clipSourceBlockProvider, nameof(clipSourceBlockProvider));
			Guard.ThrowIf.Argument.IsNull(viewDatabaseHolder, nameof(viewDatabaseHolder));
			Guard.ThrowIf.Argument.IsNull(viewDataCache, nameof(viewDataCache));

			_commandsClient = commandsClient;
			_parametersManager = parametersManager;
			_eventPublisher = eventPublisher;
			_viewRepresentationMediatorFactory = viewRepresentationMediatorFactory;
			_clipSourceBlockProvider = clipSourceBlockProvider;
			_viewDatabaseHolder = viewDatabaseHolder;
			_viewDataCache = viewDataCache;
			_validator = validator;
		}

		/// <inheritdoc />
		public bool CanExecute(ProjectDocumentCommandCanExecuteParameters canExecuteParameters, [NotNullWhen(returnValue: false)] out string? errorString)
			=> _validator.CanExecute(canExecuteParameters, out errorString);

		/// <inheritdoc />
		public async CadTask InvokeAsync(CadCommandEnvironmentProvider provider, ProjectDocumentCommandParameters parameters)
		{
			Guard.ThrowIf.Argument.IsNull(parameters, nameof(parameters));
			Guard.ThrowIf.Argument.IsNull(provider, nameof(provider));

			// Parameters are popped, so they are consumed by this run; a second run without a new
			// context-menu selection reports an error and stops.
			if (!_parametersManager.TryPopParameters(out AddViewClipReferenceCadCommandParameters parametersEntity))
			{
				_eventPublisher.PublishNotification(Strings.NoSourceViewSelected, NotificationLevel.Error);
				return;
			}

			// The insertion point is asked for before the source view is opened, so cancelling
			// here needs no release.
			if (!provider.CadEnvironment.InputManager.TryGetPoint(
				parameters.Document,
				parameters.DwgViewDataEntry.GetDwgScaleOrDefault(),
				Strings.SelectInsertionPoint,
				out Position3D point,
				out _))
			{
				return;
			}

			// The source view is held open for the whole jig and command execution; the finally
			// block releases it on every exit path, including cancel and exceptions.
			_viewDatabaseHolder.HoldViewOpen(parametersEntity.SourceViewId);
			try
			{
				// The jig is disposed before the source view is released, so its preview never
				// outlives the open view.
				using (var jig = new AddViewClipReferenceJig(
					provider.CadEnvironment,
					parameters,
					_viewRepresentationMediatorFactory,
					_clipSourceBlockProvider,
					_eventPublisher,
					_viewDataCache,
					parametersEntity.SourceViewId,
					point))
				{
					// Cancelling the clip zone sends nothing, though the finally block still
					// releases the view.
					if (!jig.TryBuildClipZone(provider.CadEnvironment, parameters.Document, out ClipZoneDefinition clipZone))
					{
						return;
					}

					// The placement matrix only translates to the picked point with world axes, so
					// the clip is inserted unrotated at that point.
					var command = new ClipReferenceCommands.InsertViewClipReferenceCommand(
						parametersEntity.SourceViewId,
						parameters.ViewId,
						new Prisarix.Common.ValueObjects.Common.TransformationMatrix(point, Prisarix.Common.ValueObjects.Common.Vector3.XAxis, Prisarix.Common.ValueObjects.Common.Vector3.YAxis, Prisarix.Common.ValueObjects.Common.Vector3.ZAxis),
						jig.ToLocalContour(clipZone.Contour),
						clipZone.Height,
						Prisarix.Common.ValueObjects.Common.TransformationMatrix.Identity);

					// Resumes on the CAD thread after the await, because publishing notifications
					// and disposing the jig follow.
					ICommandResult<IFallibleCommandOutput<EmptyOutput>> commandResult = await _commandsClient.ExecuteCommandAsync(command).ContinueOnCadThread();
					// Only errors are surfaced, as notifications; a successful output is
					// discarded.
					commandResult.TryGetAndHandleCommandOutput(error => _eventPublisher.PublishNotification(error, NotificationLevel.Error), out _);
				}
			}
			finally
			{
				_viewDatabaseHolder.ReleaseView(parametersEntity.SourceViewId);
			}
		}
	}
}
