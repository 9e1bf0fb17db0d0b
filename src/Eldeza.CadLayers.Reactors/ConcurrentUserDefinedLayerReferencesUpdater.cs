/*
 * Keeps product instances' layer assignments consistent when a user-defined layer is removed or
 * renamed in a view's drawing. The instances on the layer are fetched by sending a repository
 * query command. For a rename, every such instance is switched to the new name. For a removal,
 * only nested instances count, and a modal dialog lets the user reset them, move them to another
 * layer, or cancel, in which case the erased layer is restored. All changes are sent as repository
 * commands.
 */
using Eldeza.RepositoryCommands.Client;
using Eldeza.RepositoryCommands.Base;
using Eldeza.Core.Wpf;
using Eldeza.Container;
using Eldeza.ModelsRepository.DataProvider;
using static Eldeza.CadViewEntities.Layers.LayerUtils;
using Eldeza.CadViewEntities.Layers;
using Prisarix.Collections.WriteProtected.Constant.List;
using Eldeza.Core.Container.Attributes;
using Eldeza.Core.Container.LifetimeScopes;
using Prisarix.CadInterop.Objects.Primitives;
using Eldeza.CadLayers.Reactors.ViewModels;
using Eldeza.CadLayers.Reactors.Views;
using Eldeza.Editor.Basic.Events.Layers;

namespace Eldeza.CadLayers.Reactors;

[InstancePerMatchingLifetimeScope(typeof(IProjectLifetimeTag))]
internal sealed class ConcurrentUserDefinedLayerReferencesUpdater : IConcurrentUserDefinedLayerReferencesUpdater
{
	private readonly IConcurrentRepositoryCommandsClient _commandsClient;

	private readonly IModalWindowService _modalWindowService;

	private readonly IFactory<string, ConstantList<string>, IUserDefinedLayerRemoveViewModel> _viewModelFactory;

	private readonly IConcurrentLayerNamesSorter _layerNamesSorter;

	private readonly IConcurrentErasedLayerRestorer _erasedLayerRestorer;

	/// <summary>
	/// Parent lifetime from which a short-lived nested lifetime is created for each dialog's view
	/// model.
	/// </summary>
	private readonly ILifetime _lifetime;

	public ConcurrentUserDefinedLayerReferencesUpdater(IConcurrentRepositoryCommandsClient commandsClient, IModalWindowService modalWindowService, IFactory<string, ConstantList<string>, IUserDefinedLayerRemoveViewModel> viewModelFactory, IConcurrentLayerNamesSorter layerNamesSorter, IConcurrentErasedLayerRestorer erasedLayerRestorer, ILifetime lifetime)
	{
		Guard.ThrowIf.Argument.IsNull(lifetime, "lifetime");
		Guard.ThrowIf.Argument.IsNull(viewModelFactory, "viewModelFactory");
		Guard.ThrowIf.Argument.IsNull(modalWindowService, "modalWindowService");
		Guard.ThrowIf.Argument.IsNull(commandsClient, "commandsClient");
		Guard.ThrowIf.Argument.IsNull(layerNamesSorter, "layerNamesSorter");
		Guard.ThrowIf.Argument.IsNull(erasedLayerRestorer, "erasedLayerRestorer");
		_commandsClient = commandsClient;
		_modalWindowService = modalWindowService;
		_viewModelFactory = viewModelFactory;
		_lifetime = lifetime;
		_layerNamesSorter = layerNamesSorter;
		_erasedLayerRestorer = erasedLayerRestorer;
	}

	public void UpdateReferencesOnRemovedLayer(ViewId viewId, string layerName, ObjectId layerObjectId, ConstantList<string> availableLayersNames)
	{
		Guard.ThrowIf.Argument.IsStructNotInitialized(availableLayersNames.IsValid, "availableLayersNames");
		Guard.ThrowIf.Argument.IsNull(layerName, "layerName");
		// When no nested instance is on the removed layer, no dialog is shown and the removal
		// stands.
		if (TryGetNestedActualInstancesOnLayer(viewId, layerName, out var instancesOnLayer))
		{
			using INestedLifetime nestedLifetime = _lifetime.CreateLifetime();
			// The dialog lists the remaining layer names in the order the sorter returns.
			IUserDefinedLayerRemoveViewModel viewModel = _viewModelFactory.Create(nestedLifetime, layerName, _layerNamesSorter.Sort(availableLayersNames));
			UserDefinedLayerRemoveWindow window = new UserDefinedLayerRemoveWindow(viewModel);
			// A dialog result of false or null, such as when the window is closed, counts as
			// cancel, and the erased layer is scheduled for restoration.
			if (!_modalWindowService.ShowDialogOnOwner(window, null).GetValueOrDefault())
			{
				_erasedLayerRestorer.ScheduleRestore(viewId, layerObjectId);
			}
			else if (viewModel.ResetLayer)
			{
				_commandsClient.SendCommand(new ResetProductInstancesLayerCommand(viewId, instancesOnLayer));
			}
			else if (viewModel.SelectNewLayer && viewModel.SelectedLayerName != null)
			{
				// Each instance gets its own change record pointing at the same selected layer
				// name.
				_commandsClient.SendCommand(new SetProductInstancesLayerCommand(instancesOnLayer.ToConstantList((ProductInstanceId id) => new ProductInstanceLayerChangedEventArgs(id, viewId, viewModel.SelectedLayerName))));
			}
		}
	}

	public void UpdateReferencesOnRenamedLayer(ViewId viewId, string oldLayerName, string newLayerName)
	{
		Guard.ThrowIf.Argument.IsNull(newLayerName, "newLayerName");
		Guard.ThrowIf.Argument.IsNull(oldLayerName, "oldLayerName");
		// Unlike removal, a rename updates nested and non-nested instances alike, with no dialog.
		if (TryGetAllActualInstancesOnLayer(viewId, oldLayerName, out var instancesOnLayer))
		{
			_commandsClient.SendCommand(new SetProductInstancesLayerCommand(instancesOnLayer.ToConstantList((ProductInstanceId i) => new ProductInstanceLayerChangedEventArgs(i, viewId, newLayerName))));
		}
	}

	private bool TryGetAllActualInstancesOnLayer(ViewId viewId, string layerName, out ConstantList<ProductInstanceId> instancesOnLayer)
	{
		return TryGetActualInstancesOnLayer(viewId, layerName, onlyNestedInstances: false, out instancesOnLayer);
	}

	private bool TryGetNestedActualInstancesOnLayer(ViewId viewId, string layerName, out ConstantList<ProductInstanceId> instancesOnLayer)
	{
		return TryGetActualInstancesOnLayer(viewId, layerName, onlyNestedInstances: true, out instancesOnLayer);
	}

	private bool TryGetActualInstancesOnLayer(ViewId viewId, string layerName, bool onlyNestedInstances, out ConstantList<ProductInstanceId> instancesOnLayer)
	{
		// Blocks the calling thread until the query completes. It returns false both when the
		// command yields no output and when the list is empty, so callers only act on a non-empty
		// list.
		return _commandsClient.ExecuteCommandAsync(new GetInstancesByUserDefinedLayerCommand(viewId, layerName, onlyNestedInstances)).GetAwaiter().GetResult()
			.TryGetOutput(out instancesOnLayer) && instancesOnLayer.Any();
	}
}
