/*
 * Base for commands that attach graphic symbols to product instances picked in a view. InvokeAsync
 * first collects product instance ids from the current selection, prompting for one if needed. It
 * publishes an information notification when some picked items cannot take a symbol. It then asks
 * the derived class, through TryCreateCommand, for a repository command and runs it through the
 * commands client. Finally it clears the document selection and publishes a selection-changed
 * event holding the family ids the command returned. Work stops early when no ids are found or the
 * derived class returns null.
 */
using System;
using Eldeza.CadCommands;
using Eldeza.CadCommands.ExecutionValidator;
using Eldeza.CadCommands.Utils;
using Eldeza.CadPlatform;
using Eldeza.CadPlatform.CadInteropServicesExtensions;
using Eldeza.CadPlatform.Tasks;
using Eldeza.CadProjectDemo.Commands.Resources;
using Eldeza.CadViewDocuments;
using Eldeza.CadViewEntities;
using Prisarix.CadInterop.Objects;
using Prisarix.CadInterop.Objects.Primitives;
using Prisarix.CadInterop.Services;
using Eldeza.EventBroker;
using Eldeza.Functional;
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.Notification;
using Eldeza.ProductSelectionSet;
using Prisarix.Collections.WriteProtected;
using Prisarix.Collections.WriteProtected.Constant.List;
using Prisarix.Collections.WriteProtected.Constant.Set;
using Eldeza.RepositoryCommands.Base;
using Eldeza.RepositoryCommands.Client;

namespace Eldeza.CadProjectDemo.Commands
{
	internal abstract class AddGraphicSymbolsCadCommandBase : IProjectDocumentCommand
	{
		/// <summary>
		/// Availability is decided entirely by the non-documentation-sheet validator passed to the
		/// constructor; errorString comes from it unchanged.
		/// </summary>
		public bool CanExecute(ProjectDocumentCommandCanExecuteParameters canExecuteParameters, out string? errorString)
		{
			return _nonDocumentationSheetValidator.CanExecute(canExecuteParameters, out errorString);
		}

		public async CadTask InvokeAsync(CadCommandEnvironmentProvider provider, ProjectDocumentCommandParameters parameters)
		{
			Guard.ThrowIf.Argument.IsNull(provider, nameof(provider));
			Guard.ThrowIf.Argument.IsNull(parameters, nameof(parameters));

			var currentDocument = parameters.Document;
			var productInstanceIds = SelectProductInstances(provider.CadEnvironment, currentDocument, parameters.ViewId);

			// An empty list covers both a cancelled selection prompt and a selection where every
			// item was rejected; in either case no command is built or sent.
			if (productInstanceIds.IsEmpty)
			{
				return;
			}

			// A null command lets the derived class abort, for example after its own user
			// interaction, without anything being sent.
			IRepositoryCommand<ConstantList<FamilyId>>? command = await TryCreateCommand(parameters.ViewId, productInstanceIds);

			if (command is null)
			{
				return;
			}

			// The continuation is marked ContinueOnCadThread, so the selection clearing and event
			// publishing below follow that continuation.
			ICommandResult<ConstantList<FamilyId>> commandResult = await _commandsClient.ExecuteCommandAsync(command).ContinueOnCadThread();

			// The selection is cleared whether or not the command produced output, so a failed
			// command still leaves nothing selected.
			currentDocument.ClearSelectionSet();
			if (commandResult.TryGetOutput(out var addedFamilyIds))
			{
				// Family ids are converted to untyped ids and passed as a set, with this command
				// as the sender.
				var selectionSetChangedEventArgs = new SelectionSetChangedEventArgs(addedFamilyIds.ToConstantSet(x => x.AsUntyped()), this);
				_eventPublisher.Publish(typeof(object), selectionSetChangedEventArgs);
			}
		}

		private ConstantList<ProductInstanceId> SelectProductInstances(CadEnvironment environment, CadDocumentCookie currentDocument, ViewId viewId)
		{
			// A false result yields an empty list and skips the blanket check and the
			// notification.
			if (!currentDocument.SelectionSetManager.TrySelectAnyLevelEntitiesIfNotSelected(Strings.SelectObjectsToAttachGraphicSymbol, out var selectionSet))
			{
				return ConstantList<ProductInstanceId>.Empty;
			}

			var productInstanceIds = GetProductInstanceIdsFromSelectionSet(environment.OpenCadObjectService, selectionSet, viewId, out var graphicSymbolsCanBeAttachedToAll);

			// The notification is raised once per invocation, however many items were rejected.
			if (!graphicSymbolsCanBeAttachedToAll)
			{
				_eventPublisher.PublishNotification(Strings.UnableToAttachGraphicSymbolToSomeSelectedObjects, NotificationLevel.Information);
			}

			return productInstanceIds;
		}

		private ConstantList<ProductInstanceId> GetProductInstanceIdsFromSelectionSet(OpenCadObjectService openService, SelectionSet selectionSet, ViewId viewId, out bool graphicSymbolsCanBeAttachedToAll)
		{
			// Starts true and is only ever cleared. Example: two picked items, one without a
			// product instance view representation and one visible whole instance, give a list of
			// one id with the flag false.
			graphicSymbolsCanBeAttachedToAll = true;
			var builder = ConstantList.CreateBuilder<ProductInstanceId>();
			foreach (var selectionItem in selectionSet.Items)
			{
				if (!ViewRepresentationProvider.TryGetViewRepresentation(openService, selectionItem.Id, out ProductInstanceViewRepresentation viewRepresentation))
				{
					graphicSymbolsCanBeAttachedToAll = false;
					continue;
				}

				// Without subentity paths the whole picked entity is the candidate; otherwise each
				// path's GS marker is resolved to a nested representation and the top-level
				// instance itself is not added.
				if (selectionItem.SubentityPaths.IsEmpty)
				{
					if (!_blanketObjectsChecker.IsInstanceHiddenOnViewByBlanketObject(viewRepresentation.Id.GetProductInstanceId(), viewId))
					{
						builder.Add(viewRepresentation.Id.GetProductInstanceId());
					}
					else
					{
						graphicSymbolsCanBeAttachedToAll = false;
					}
				}
				else
				{
					foreach (var path in selectionItem.SubentityPaths)
					{
						IViewRepresentation? childViewRepresentation = null;

						// A path counts as rejected when no descendant matches the marker or when
						// the match is not a product instance.
						if (!viewRepresentation.TryFindDescendantWithGsMarker(path.GsMarker, out childViewRepresentation) || childViewRepresentation is not ProductInstanceViewRepresentation instance)
						{
							graphicSymbolsCanBeAttachedToAll = false;
							continue;
						}

						// Instances hidden on this view by a blanket object are skipped but still
						// clear the flag, so the user is told.
						if (_blanketObjectsChecker.IsInstanceHiddenOnViewByBlanketObject(instance.Id.GetProductInstanceId(), viewId))
						{
							graphicSymbolsCanBeAttachedToAll = false;
						}
						else
						{
							builder.Add(instance.Id.GetProductInstanceId());
						}
					}
				}
			}

			// Ids are kept in selection order; this method does no de-duplication.
			return builder.MoveToConstant();
		}

		private readonly IConcurrentRepositoryCommandsClient _commandsClient;
		private readonly IConcurrentEventPublisher _eventPublisher;
		private readonly IConcurrentBlanketObjectsChecker _blanketObjectsChecker;
		private readonly IConcurrentNonDocumentationSheetProjectDocumentCommandExecutionValidator _nonDocumentationSheetValidator;

		/// <summary>
		/// Derived classes build the repository command for the collected ids, or return null to
		/// cancel.
		/// </summary>
		protected abstract CadTask<IRepositoryCommand<ConstantList<FamilyId>>?> TryCreateCommand(ViewId viewId, ConstantList<ProductInstanceId> hiddenObjectIds);

		protected AddGraphicSymbolsCadCommandBase(IConcurrentRepositoryCommandsClient commandsClient, IConcurrentEventPublisher eventPublisher, IConcurrentBlanketObjectsChecker blanketObjectsChecker, IConcurrentNonDocumentationSheetProjectDocumentCommandExecutionValidator nonDocumentationSheetValidator)
		{
			Guard.ThrowIf.Argument.IsNull(blanketObjectsChecker, nameof(blanketObjectsChecker));
			Guard.ThrowIf.Argument.IsNull(commandsClient, nameof(commandsClient));
			Guard.ThrowIf.Argument.IsNull(eventPublisher, nameof(eventPublisher));
			Guard.ThrowIf.Argument.IsNull(nonDocumentationSheetValidator, nameof(nonDocumentationSheetValidator));

			_commandsClient = commandsClient;
			_eventPublisher = eventPublisher;
			_blanketObjectsChecker = blanketObjectsChecker;
			_nonDocumentationSheetValidator = nonDocumentationSheetValidator;
		}
	}
}
