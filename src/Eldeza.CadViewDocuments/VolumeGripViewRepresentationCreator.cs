/*
 * Builds the volume-view representation for a grip. The creator keeps the event publisher it is
 * constructed with. On each CreateViewRepresentation call it checks the grip and view cache
 * entries, then wraps them with that publisher in a new VolumeGripViewRepresentation.
 */
using System.Diagnostics.CodeAnalysis;
using Eldeza.CadViewEntities;
using Eldeza.Core.Container.Attributes;
using Eldeza.Core.Container.LifetimeScopes;
using Eldeza.EventBroker;
using Eldeza.ModelsRepository.BasicData;
using Eldeza.ModelsRepository.DataCache;
using Eldeza.ModelsRepository.DataCache.ProductViews;

namespace Eldeza.CadViewDocuments;

[InstancePerRequest( typeof( IApplicationLifetimeTag ) )]
internal sealed class VolumeGripViewRepresentationCreator : RepresentationCreator<ISpaceDwgViewData,
    IDrawableFamilyDataDefinedByFacade<ISpaceGrip>>
{
    private readonly IConcurrentEventPublisher _eventPublisher;

    public VolumeGripViewRepresentationCreator( IConcurrentEventPublisher eventPublisher )
    {
        Guard.ThrowIf.Argument.IsNull( eventPublisher, nameof( eventPublisher ) );
        _eventPublisher = eventPublisher;
    }

    protected override IViewRepresentation CreateViewRepresentation(
      IDataCacheEntry<IDrawableFamilyDataDefinedByFacade<ISpaceGrip>> objectData,
      IDataCacheEntry<ISpaceDwgViewData> viewData,
      IDataCacheEntry<IProductInstanceData>? parentProductInstanceData,
      IConcurrentRepresentationFactory representationFactory,
      RepresentationCreationContext creationContext )
    {
        Guard.ThrowIf.Argument.IsNull( viewData, nameof( viewData ) );
        Guard.ThrowIf.Argument.IsNull( objectData, nameof( objectData ) );

        // Only the object and view entries reach the representation. A new instance is built on
        // each call, so every representation gets the same publisher and nothing else held here.
        return new VolumeGripViewRepresentation( _eventPublisher, objectData, viewData );
    }
}
