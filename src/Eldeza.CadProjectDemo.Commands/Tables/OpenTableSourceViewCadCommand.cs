/*
 * Opens a tab for the source view of a table view selected in the drawing. CanExecute always
 * allows the command, and InvokeAsync runs synchronously in three steps. It obtains one top-level
 * entity, reads that entity's table source view representation, and asks the navigator to open the
 * view by its source id. The first two steps end silently when they fail, while a refused
 * navigation is shown as an error notification. The context menu builder in this folder offers the
 * command by its Id.
 */
using Eldeza.CadCommands;
using Eldeza.CadCommands.Attributes;
using Eldeza.CadCommands.Utils;
using Eldeza.CadPlatform;
using Eldeza.CadPlatform.CadInteropServicesExtensions;
using Eldeza.CadPlatform.Tasks;
using Eldeza.ContextMenu;
using Eldeza.EventBroker;
using Eldeza.ProductViewsNavigation;
using Eldeza.CadProjectDemo.Commands.CommandDescriptionProviders;
using Eldeza.CadProjectDemo.Commands.Resources;
using Prisarix.CadInterop.Commands;
using Prisarix.CadInterop.Objects.Primitives;
using Eldeza.CadViewDocuments;
using Eldeza.Notification;

namespace Eldeza.CadProjectDemo.Commands.Tables
{
	/// <summary>
	/// Представляет команду, открывающую вкладку документа, отображающего источник
	/// выделенного вида вида таблицы.
	/// </summary>
	[ProjectDocumentCadCommand(
		GroupId,
		Id,
		typeof(OpenTableSourceViewCommandDescriptionProvider),
		ModalCadCommandType.ByKeyboard)]
	internal sealed class OpenTableSourceViewCadCommand: IProjectDocumentCommand
	{
		public const string GroupId = "ELDEZA_COMMON";
		public const string Id = "ELDEZA_OPEN_TABLE_SOURCE_VIEW";

		private readonly IConcurrentTableSourceViewNavigator _tableSourceViewNavigator;
		private readonly IConcurrentEventPublisher _eventPublisher;

		public OpenTableSourceViewCadCommand(
			IConcurrentTableSourceViewNavigator tableSourceViewNavigator,
			IConcurrentEventPublisher eventPublisher)
		{
			Guard.ThrowIf.Argument.IsNull(tableSourceViewNavigator, nameof(tableSourceViewNavigator));
			Guard.ThrowIf.Argument.IsNull(eventPublisher, nameof(eventPublisher));

			_tableSourceViewNavigator = tableSourceViewNavigator;
			_eventPublisher = eventPublisher;
		}

		/// <inheritdoc/>
		public bool CanExecute(
			ProjectDocumentCommandCanExecuteParameters canExecuteParameters,
			out string errorString)
		{
			// No precondition is checked here; every failure is handled inside InvokeAsync
			// instead.
			errorString = string.Empty;
			return true;
		}

		/// <inheritdoc/>
		public CadTask InvokeAsync(CadCommandEnvironmentProvider provider, ProjectDocumentCommandParameters parameters)
		{
			Guard.ThrowIf.Argument.IsNull(provider, nameof(provider));
			Guard.ThrowIf.Argument.IsNull(parameters, nameof(parameters));

			// The selection helper uses the current selection or prompts with SelectEntity. If no
			// single top-level entity results, the command ends and nothing is reported.
			if (!parameters.Document.SelectionSetManager.TrySelectOneTopLevelEntityIfNotSelected(
				Strings.SelectEntity,
				out ObjectId objectId))
			{
				return CadTask.CompletedTask;
			}

			// If the entity is not a table source view representation, the command ends quietly
			// with no notification.
			if (!ViewRepresentationProvider.TryGetViewRepresentation(
				provider.CadEnvironment.OpenCadObjectService,
				objectId,
				out ITableSourceViewRepresentation? tableSourceViewRepresentation))
			{
				return CadTask.CompletedTask;
			}

			// Only this step reports an error: when the navigator cannot open the view for that
			// source id, the user gets a notification.
			if (!_tableSourceViewNavigator
				.TryOpenSourceView(tableSourceViewRepresentation.SourceViewId))
			{
				_eventPublisher.PublishNotification(Strings.TableSourceViewUnavailable, NotificationLevel.Error);
			}

			// All of the work above is synchronous, so every path returns an already completed
			// task.
			return CadTask.CompletedTask;
		}
	}
}
