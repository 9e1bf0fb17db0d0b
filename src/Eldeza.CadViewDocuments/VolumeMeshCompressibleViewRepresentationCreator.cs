/*
 * Builds the volume-view representation for compressible static graphics. The creator keeps the
 * event publisher passed to its constructor. On each request it rejects a null view or object
 * entry, then hands both entries with the publisher to a new
 * VolumeMeshCompressibleViewRepresentation.
 */
using Eldeza.CadViewEntities;
using Eldeza.Core.Container.Attributes;
using Eldeza.Core.Container.LifetimeScopes;
using Eldeza.EventBroker;
using Eldeza.ModelsRepository.BasicData;
using Eldeza.ModelsRepository.DataCache;
using Eldeza.ModelsRepository.DataCache.ProductViews;

namespace Eldeza.CadViewDocuments;

[InstancePerRequest( typeof( IApplicationLifetimeTag ) )]
internal sealed class VolumeMeshCompressibleViewRepresentationCreator : RepresentationCreator<ISpaceDwgViewData,
    IDrawableFamilyDataDefinedByFacade<IStaticGraphicCompressible>>
{
    private readonly IConcurrentEventPublisher _eventPublisher;

    public VolumeMeshCompressibleViewRepresentationCreator( IConcurrentEventPublisher eventPublisher )
    {
        Guard.ThrowIf.Argument.IsNull( eventPublisher, nameof( eventPublisher ) );
        _eventPublisher = eventPublisher;
    }

    protected override IViewRepresentation CreateViewRepresentation(
      IDataCacheEntry<IDrawableFamilyDataDefinedByFacade<IStaticGraphicCompressible>> objectData,
      IDataCacheEntry<ISpaceDwgViewData> viewData,
      IDataCacheEntry<IProductInstanceData>? parentProductInstanceData,
      IConcurrentRepresentationFactory representationFactory,
      RepresentationCreationContext creationContext )
    {
        Guard.ThrowIf.Argument.IsNull( viewData, nameof( viewData ) );
        Guard.ThrowIf.Argument.IsNull( objectData, nameof( objectData ) );

        // Both arguments are passed on as cache entries, and the mesh is only taken out of the
        // graphic in the representation's GetMesh.
        return new VolumeMeshCompressibleViewRepresentation( _eventPublisher, objectData, viewData );
    }
}
