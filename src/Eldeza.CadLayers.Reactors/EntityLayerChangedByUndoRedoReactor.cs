/*
 * Reacts when a modification to a space rigid view entity is undone, and reports a layer change if
 * the undo leaves the entity on a different layer than its view representation records. The
 * published event carries the product instance id, a view id built from the representation's data
 * entry id, and the entity's current layer name.
 */
using Eldeza.CadPlatform;
using Eldeza.CadPlatform.Reactors.ObjectReactors;
using Eldeza.CadViewEntities;
using Eldeza.Editor.Basic.Events.Layers;
using Eldeza.EventBroker;
using Eldeza.ModelsRepository.DataCache;
using Eldeza.ModelsRepository.DataProvider;
using static Prisarix.CadInterop.Services.CadEntityLayerExtensions;
using Eldeza.Core.Container.Attributes;
using Eldeza.Core.Container.LifetimeScopes;
using Prisarix.CadInterop.Objects.Primitives;

namespace Eldeza.CadLayers.Reactors;

[DbObjectReactor(typeof(IProjectLifetimeTag))]
internal sealed class EntityLayerChangedByUndoRedoReactor : DbObjectReactorBase<SpaceRigidViewEntity>, IRegisterableDocumentScopedDbObjectReactor<SpaceRigidViewEntity, ObservableDbEntitiesInModelSpaceProvider<SpaceRigidViewEntity>>
{
	private readonly IConcurrentEventPublisher _eventPublisher;

	public EntityLayerChangedByUndoRedoReactor(IConcurrentEventPublisher eventPublisher)
	{
		Guard.ThrowIf.Argument.IsNull(eventPublisher, "eventPublisher");
		_eventPublisher = eventPublisher;
	}

	public override void ModifyUndone(CadEnvironment cadEnvironment, SpaceRigidViewEntity entity)
	{
		Guard.ThrowIf.Argument.IsNull(entity, "entity");
		IViewRepresentationMediator representationMediator = entity.RepresentationMediator;
		// An entity without a representation mediator has no product instance to report.
		if (representationMediator == null)
		{
			return;
		}
		ObjectId entityLayerId = entity.LayerId();
		ObjectId representationLayerId = representationMediator.ViewRepresentation.LayerId;
		// A null representation layer id is skipped. For example, if undo puts the entity back on
		// layer A while the representation still holds B, an event naming A is published.
		if (!representationLayerId.IsNull && !representationLayerId.Equals(entityLayerId))
		{
			ProductInstanceId productInstanceId = representationMediator.ViewRepresentation.Id.GetProductInstanceId();
			InstanceId id = ((IDataCacheEntry)representationMediator.ViewRepresentation.DwgViewDataEntry).Id;
			ViewId documentViewId = new ViewId(id);
			string layerName = entity.Layer();
			ProductInstanceLayerChangedEventArgs data = new ProductInstanceLayerChangedEventArgs(productInstanceId, documentViewId, layerName);
			_eventPublisher.Publish(typeof(ProductInstanceLayerChangedEventArgs), data);
		}
	}
}
