/*
 * Creates a graphic view representation for each linear volume data entry. Every representation
 * gets the same event publisher and one caching mesh provider built in the constructor, so meshes
 * are shared across the representations this creator makes.
 */
using Eldeza.CadViewEntities;
using Eldeza.Core.Container.Attributes;
using Eldeza.Core.Container.LifetimeScopes;
using Eldeza.EventBroker;
using Eldeza.ModelsRepository.BasicData;
using Eldeza.ModelsRepository.DataCache;
using Eldeza.ModelsRepository.DataCache.ProductViews;

namespace Eldeza.CadViewDocuments;

[InstancePerRequest(typeof(IApplicationLifetimeTag))]
internal sealed class LinearVolumeGraphicViewRepresentationCreator :
    RepresentationCreator<ISpaceDwgViewData, IDrawableFamilyDataDefinedByFacade<ILinearVolume>>
{
    private readonly IConcurrentEventPublisher _eventPublisher;
    private readonly LinearVolumeCachingMeshProvider _geometryCache;

    public LinearVolumeGraphicViewRepresentationCreator(
        IConcurrentEventPublisher eventPublisher,
        ILinearVolumeMeshProvider meshProvider
    )
    {
        Guard.ThrowIf.Argument.IsNull(eventPublisher);
        Guard.ThrowIf.Argument.IsNull(meshProvider);
        _eventPublisher = eventPublisher;
        // Built once per creator, so all representations it creates reuse meshes for matching mesh
        // identifiers instead of each wrapping the raw provider.
        _geometryCache = new LinearVolumeCachingMeshProvider(meshProvider, 1000);
    }

    protected override IViewRepresentation CreateViewRepresentation(
        IDataCacheEntry<IDrawableFamilyDataDefinedByFacade<ILinearVolume>> objectData,
        IDataCacheEntry<ISpaceDwgViewData> viewData,
        IDataCacheEntry<IProductInstanceData> parentProductInstanceData,
        IConcurrentRepresentationFactory representationFactory,
        RepresentationCreationContext creationContext
    )
    {
        Guard.ThrowIf.Argument.IsNull(viewData);
        Guard.ThrowIf.Argument.IsNull(objectData);
        // parentProductInstanceData is not checked and may be null. The controller treats null as
        // having no nested graphics, which leaves the volume visible.
        return new LinearVolumeGraphicViewRepresentation(
            _eventPublisher, objectData, viewData,
            new LinearVolumeParentProductInstanceController(parentProductInstanceData), _geometryCache);
    }
}
