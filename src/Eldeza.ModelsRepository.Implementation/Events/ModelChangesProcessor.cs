/*
 * Turns raw data-provider change lists into model change descriptions and passes them to every
 * listener. For each raw change, it resolves the changed object's implementation type from the
 * schema and adds the change. It then adds whatever each additional-events provider derives from
 * it, so derived changes follow their source in the list. Version-control and local-change-list
 * notifications go to the listeners as they are.
 */
using System.Collections.Generic;
using System.Linq;
using Eldeza.Container;
using Eldeza.Core.Container.Attributes;
using Eldeza.Core.Container.LifetimeScopes;
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.ModelsRepository.DataProviderAccess;
using Prisarix.Collections.WriteProtected.ReadOnly.List;
using Guard;

namespace Eldeza.ModelsRepository.Implementation.Events;

[InstancePerRequest(typeof(IApplicationLifetimeTag))]
internal sealed class ModelChangesProcessor : IModelChangesProcessor, IDataProviderChangeReactor
{
	private readonly IConcurrentRepositoryDataSchema _dataSchema;
	private readonly IReadOnlyList<IConcurrentModelChangeDescriptionListener> _listeners;
	private readonly IReadOnlyList<IAdditionalModelEventsProvider> _transformers;

	public ModelChangesProcessor(
		ILifetime lifetime,
		IFactory<IDataProviderReadAccess, IReadOnlyList<IAdditionalModelEventsProvider>> transformersFactory,
		IConcurrentRepositoryDataSchema dataSchema,
		IRepositoryDataProvider dataProvider,
		IReadOnlyList<IConcurrentModelChangeDescriptionListener> listeners)
	{
		ThrowIf.Argument.IsNull(listeners, nameof(listeners));
		ThrowIf.Argument.IsNull(transformersFactory, nameof(transformersFactory));
		ThrowIf.Argument.IsNull(lifetime, nameof(lifetime));
		ThrowIf.Argument.IsNull(dataProvider, nameof(dataProvider));
		ThrowIf.Argument.IsNull(dataSchema, nameof(dataSchema));
		_dataSchema = dataSchema;
		_listeners = listeners;
		// Providers are created once, with this lifetime and the data provider's read access.
		_transformers = transformersFactory.Create(lifetime, dataProvider.GetReadAccess());
	}

	#region IDataProviderChangeReactor Members

	public void ModelStateChanged(ReadOnlyList<ChangeDescription> changes)
	{
		ThrowIf.Argument.IsStructNotInitialized(changes.IsValid, nameof(changes));
		var resultChanges = new List<ModelChangeDescription>(changes.Count);
		foreach (var modelEventArgs in changes)
		{
			// A change without an object type id is attributed to the data provider itself.
			var changedObjectType = modelEventArgs.ChangedObjectTypeId is null
				? typeof(IRepositoryDataProvider)
				: _dataSchema.GetData(modelEventArgs.ChangedObjectTypeId).ImplType;
			var initialChange = new ModelChangeDescription(modelEventArgs.ResultEventArgs, changedObjectType);
			resultChanges.Add(initialChange);
			// Providers see only the initial change, never what other providers derived from it.
			// If one provider returns two derived changes, the list gets the raw change followed
			// by those two.
			foreach (var transformer in _transformers)
			{
				resultChanges.AddRange(transformer.ProcessChange(initialChange));
			}
		}

		// Every listener gets the same list after all changes are processed, including an empty
		// list when changes is empty.
		foreach (var listener in _listeners)
		{
			listener.OnModelChanged(resultChanges);
		}
	}

	public void VCSChanged()
	{
		foreach (var listener in _listeners)
		{
			listener.OnVCSChanged();
		}
	}

	public void LocalChangesListChanged()
	{
		foreach (var listener in _listeners)
		{
			listener.OnLocalChangesListChanged();
		}
	}

	#endregion
}
