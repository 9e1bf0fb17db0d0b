/*
 * Adds a building to a project document as a CAD command. InvokeAsync creates a dialog view model
 * scoped to a nested lifetime and shows a modal window for choosing a building product and a name.
 * It then asks the user for an insertion point. These values go into an AddNewBuildingCommand sent
 * through the repository commands client. On success, the document's selection set is cleared and
 * an event publishes the new instance as the selection. An empty product list, a dismissed dialog
 * or a cancelled point prompt ends the command before anything is sent.
 */
using System;
using System.Threading.Tasks;

using Prisarix.Collections.WriteProtected.ReadOnly.List;
using Prisarix.CadInterop.Commands;
using Prisarix.Common.InternationalSystemOfUnits;
using Prisarix.Common.ValueObjects.Common;
using Prisarix.Common.Guard;
using Prisarix.Extensions;

using Eldeza.CadBuilding.Commands.View;
using Eldeza.CadBuilding.Commands.ViewModels;
using Eldeza.CadCommands;
using Eldeza.CadCommands.Attributes;
using Eldeza.CadCommands.ExecutionValidator;
using Eldeza.Container;
using Eldeza.Core.Wpf;
using Eldeza.RepositoryCommands.Client;
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.ModelsRepository.DataCache;
using Eldeza.ModelsRepository.DataCache.ProductViews;
using Eldeza.EventBroker;
using Eldeza.ProductSelectionSet;
using Eldeza.Editor.Building.Events;
using Eldeza.CadCommands.Utils;
using Eldeza.CadViewDocuments;
using Eldeza.ProductCategorization.Data;
using Eldeza.Core.Container.LifetimeScopes;
using Eldeza.CadPlatform;
using Eldeza.CadPlatform.Tasks;
using Eldeza.Notification;

using static Eldeza.CadBuilding.Commands.Resources.Strings;

namespace Eldeza.CadBuilding.Commands
{
	/// <summary>
	/// The command name must match the string used by the context menu executor. The description
	/// provider supplies the text shown for the command.
	/// </summary>
	[ProjectDocumentCadCommand(
		"ELDEZA_COMMON",
		"ELDEZA_ADD_BUILDING"
, typeof(AddBuildingCommandDescriptionProvider), ModalCadCommandType.ModalAndNonModalToExecute
		)]
	internal sealed class AddBuildingCadCommand : IProjectDocumentCommand
	{
		private readonly IAsyncLifetime _lifetime;
		private readonly IModalWindowService _modalWindowService;

		private readonly IConcurrentRepositoryCommandsClient _commandsClient;
		private readonly IConcurrentEventPublisher _eventPublisher;

		private readonly IFactory<ModelId, IConcurrentAddBuildingViewModel> _addBuildingViewModelFactory;
		private readonly IConcurrentModelProjectDocumentCommandExecutionValidator _validator;

		public AddBuildingCadCommand(
			IAsyncLifetime lifetime,
			IModalWindowService modalWindowService,
			IConcurrentRepositoryCommandsClient commandsClient,
			IConcurrentEventPublisher eventPublisher,
			IFactory<ModelId, IConcurrentAddBuildingViewModel> addBuildingViewModelFactory,
			IConcurrentModelProjectDocumentCommandExecutionValidator validator)
			=> (_lifetime, _modalWindowService, _addBuildingViewModelFactory, _validator, _eventPublisher, _commandsClient)
			= (lifetime.ThrowIfArgumentNull(),
				modalWindowService.ThrowIfArgumentNull(),
				addBuildingViewModelFactory.ThrowIfArgumentNull(),
				validator.ThrowIfArgumentNull(),
				eventPublisher.ThrowIfArgumentNull(),
				commandsClient.ThrowIfArgumentNull());

		public bool CanExecute(ProjectDocumentCommandCanExecuteParameters canExecuteParameters, out string errorString)
			=> _validator.CanExecute(canExecuteParameters, out errorString);

		/// <summary>
		/// A null provider or parameters throws before any lifetime or dialog is created.
		/// </summary>
		public async CadTask InvokeAsync(CadCommandEnvironmentProvider provider, ProjectDocumentCommandParameters parameters)
		{
			(_ = provider).ThrowIfArgumentNull();
			(_ = parameters).ThrowIfArgumentNull();

			// The nested lifetime owns the view model created for this run. It is disposed
			// asynchronously when InvokeAsync exits, whether or not a building was added.
			var nestedLifetime = _lifetime.CreateAsyncLifetime();
			await using var nestedLifetimeDisposal = nestedLifetime.ConfigureAwait(false);
			if (TryGetBuildingParameters(nestedLifetime, provider.CadEnvironment, parameters, out var buildingParameters))
			{
				var command = new AddNewBuildingCommand(parameters.ProductId, buildingParameters.BuildingToInsertId, parameters.ViewId, buildingParameters.Name, buildingParameters.InsertPosition);

				// The command result resumes on the CAD thread before the document is touched.
				// When the output holds an error, PrintError publishes it and this branch is
				// skipped.
				if ((await _commandsClient.ExecuteCommandAsync(command).ContinueOnCadThread())
					.TryGetAndHandleCommandOutput(PrintError, out var productInstanceId))
				{
					// The earlier selection is cleared so that only the new instance is selected.
					parameters.Document.ClearSelectionSet();

					var eventArgs = new SelectionSetChangedEventArgs(productInstanceId.AsUntyped(), this);
					_eventPublisher.Publish(typeof(object), eventArgs);
				}
			}
		}

		private void PrintError(string error)
			=> _eventPublisher.PublishNotification(error, NotificationLevel.Error);

		private bool TryGetBuildingParameters(IAsyncNestedLifetime nestedLifetime, CadEnvironment environment, ProjectDocumentCommandParameters parameters, out BuildingParameters buildingParameters)
		{
			// Assigned up front so the out parameter has a value on every false return.
			buildingParameters = default;

			var viewModel = _addBuildingViewModelFactory.Create(nestedLifetime, parameters.ProductId);
			// When no product carries building option data, a message is printed and the dialog is
			// never shown.
			if (viewModel.AllBuildingProducts.IsEmpty())
			{
				var inputManager = environment.InputManager;
				inputManager.Print(NoComponentsFoundContainingBuildingOption);
				return false;
			}

			var window = new AddBuildingWindow(viewModel);
			var dialogResult = _modalWindowService.ShowDialogOnOwner(window);
			// A null or false dialog result both count as cancel.
			if (dialogResult is null or false)
				return false;

			// The drawing view's scale, or a default, is passed to the point prompt.
			var scale = ((IDataCacheEntry<IDwgViewData>)parameters.DwgViewDataEntry).GetDwgScaleOrDefault();
			var inputManager2 = environment.InputManager;
			if (!inputManager2.TryGetPoint(
					parameters.Document,
					scale,
					SelectInsertPoint,
					out var insertPosition,
					out _))
				return false;

			var selectedBuildingProduct = viewModel.SelectedBuildingProduct;
			// Throws if the dialog closed with OK but no product was selected.
			selectedBuildingProduct.ThrowIfVariableNull();
			var buildingToInsertId = selectedBuildingProduct.RepositoryObjectId.ModelId;
			buildingParameters = new BuildingParameters(
				buildingToInsertId,
				viewModel.Name,
				insertPosition);
			return true;
		}

		/// <summary>
		/// Carries the dialog and prompt results from TryGetBuildingParameters into InvokeAsync.
		/// </summary>
		private readonly record struct BuildingParameters(ModelId BuildingToInsertId,
													string Name,
													Position3D InsertPosition);
	}
}
