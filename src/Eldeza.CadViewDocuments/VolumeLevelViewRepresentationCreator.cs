/*
 * Builds the volume-view representation for a level. The creator holds the event publisher it is
 * constructed with. For each request it checks the level and view cache entries, then passes them
 * with that publisher to a new VolumeLevelViewRepresentation, which repeats the same null checks.
 */
using Eldeza.CadViewEntities;
using Eldeza.Core.Container.Attributes;
using Eldeza.Core.Container.LifetimeScopes;
using Eldeza.EventBroker;
using Eldeza.ModelsRepository.BasicData.Levels;
using Eldeza.ModelsRepository.DataCache;
using Eldeza.ModelsRepository.DataCache.ProductViews;

namespace Eldeza.CadViewDocuments;

[InstancePerRequest( typeof( IApplicationLifetimeTag ) )]
internal sealed class VolumeLevelViewRepresentationCreator : RepresentationCreator<ISpaceDwgViewData,
    IDrawableFamilyDataDefinedByFacade<ILevel>>
{
    private readonly IConcurrentEventPublisher _eventPublisher;

    public VolumeLevelViewRepresentationCreator( IConcurrentEventPublisher eventPublisher )
    {
        Guard.ThrowIf.Argument.IsNull( eventPublisher, nameof( eventPublisher ) );
        _eventPublisher = eventPublisher;
    }

    protected override IViewRepresentation CreateViewRepresentation(
      IDataCacheEntry<IDrawableFamilyDataDefinedByFacade<ILevel>> objectData,
      IDataCacheEntry<ISpaceDwgViewData> viewData,
      IDataCacheEntry<IProductInstanceData>? parentProductInstanceData,
      IConcurrentRepresentationFactory representationFactory,
      RepresentationCreationContext creationContext )
    {
        Guard.ThrowIf.Argument.IsNull( viewData, nameof( viewData ) );
        Guard.ThrowIf.Argument.IsNull( objectData, nameof( objectData ) );

        // Each call yields a fresh representation bound to the same publisher.
        return new VolumeLevelViewRepresentation( _eventPublisher, objectData, viewData );
    }
}
