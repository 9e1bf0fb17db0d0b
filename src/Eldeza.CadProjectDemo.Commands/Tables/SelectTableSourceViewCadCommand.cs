/*
 * Shows the source view of a selected table view in the project tree. It follows the same path as
 * OpenTableSourceViewCadCommand: the entity comes from the current selection or a prompt, and its
 * table source view representation supplies SourceViewId. The difference is that the navigator
 * receives that id through TrySelectSourceViewInTree, which selects the view in the tree instead
 * of opening it. Early exits are silent. Only a refusal by the navigator raises an error
 * notification, with the same TableSourceViewUnavailable text.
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
	/// Представляет команду, показывающую в дереве проекта вкладку с видом источника,
	/// указанному в выделенном виде вида таблицы.
	/// </summary>
	[ProjectDocumentCadCommand(
		GroupId,
		Id,
		typeof(SelectTableSourceViewCommandDescriptionProvider),
		ModalCadCommandType.ByKeyboard)]
	internal sealed class SelectTableSourceViewCadCommand: IProjectDocumentCommand
	{
		public const string GroupId = "ELDEZA_COMMON";
		/// <summary>
		/// TableSourceViewNavigationCadCommandBuilder uses this id for its select-in-tree menu
		/// item.
		/// </summary>
		public const string Id = "ELDEZA_SELECT_TABLE_SOURCE_VIEW_IN_PROJECT_MANAGER";

		private readonly IConcurrentTableSourceViewNavigator _tableSourceViewNavigator;
		private readonly IConcurrentEventPublisher _eventPublisher;

		public SelectTableSourceViewCadCommand(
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
			// The command is always available, because its checks happen during InvokeAsync.
			errorString = string.Empty;
			return true;
		}

		/// <inheritdoc/>
		public CadTask InvokeAsync(CadCommandEnvironmentProvider provider, ProjectDocumentCommandParameters parameters)
		{
			Guard.ThrowIf.Argument.IsNull(provider, nameof(provider));
			Guard.ThrowIf.Argument.IsNull(parameters, nameof(parameters));

			// If the selection or prompt does not give a single top-level entity, the command ends
			// without any message.
			if (!parameters.Document.SelectionSetManager.TrySelectOneTopLevelEntityIfNotSelected(
				Strings.SelectEntity,
				out ObjectId objectId))
			{
				return CadTask.CompletedTask;
			}

			// The entity must expose an ITableSourceViewRepresentation; any other entity ends the
			// command quietly.
			if (!ViewRepresentationProvider.TryGetViewRepresentation(
				provider.CadEnvironment.OpenCadObjectService,
				objectId,
				out ITableSourceViewRepresentation? tableSourceViewRepresentation))
			{
				return CadTask.CompletedTask;
			}

			// A false result from the navigator is shown as an error; a true result needs no
			// further action here.
			if (!_tableSourceViewNavigator
				.TrySelectSourceViewInTree(tableSourceViewRepresentation.SourceViewId))
			{
				_eventPublisher.PublishNotification(Strings.TableSourceViewUnavailable, NotificationLevel.Error);
			}

			// Nothing is awaited, so every path returns an already completed task.
			return CadTask.CompletedTask;
		}
	}
}
