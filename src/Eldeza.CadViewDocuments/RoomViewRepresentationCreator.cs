/*
 * Builds the room view representation when the representation framework asks for one. The creator
 * holds the event publisher from the container and hands it, together with the room's family data
 * and view data entries, to each new RoomViewRepresentation. The remaining creation arguments are
 * not read here.
 */
namespace Eldeza.CadViewDocuments;

using Eldeza.CadViewEntities;
using Eldeza.Core.Container.Attributes;
using Eldeza.Core.Container.LifetimeScopes;
using Eldeza.EventBroker;
using Eldeza.ModelsRepository.BasicData;
using Eldeza.ModelsRepository.DataCache;
using Eldeza.ModelsRepository.DataCache.ProductViews;
using Prisarix.Common;

[InstancePerRequest(typeof(IApplicationLifetimeTag))]
internal sealed class RoomViewRepresentationCreator : RepresentationCreator<ISpaceDwgViewData, IDrawableFamilyDataDefinedByFacade<IRoom>>
{
    private readonly IConcurrentEventPublisher _eventPublisher;

    public RoomViewRepresentationCreator(IConcurrentEventPublisher eventPublisher)
    {
        Guard.ThrowIf.Argument.IsNull(eventPublisher);

        _eventPublisher = eventPublisher;
    }

    protected override IViewRepresentation CreateViewRepresentation(
        IDataCacheEntry<IDrawableFamilyDataDefinedByFacade<IRoom>> objectData,
        IDataCacheEntry<ISpaceDwgViewData> viewData,
        IDataCacheEntry<IProductInstanceData>? parentProductInstanceData,
        IConcurrentRepresentationFactory representationFactory,
        RepresentationCreationContext creationContext)
    {
        Guard.ThrowIf.Argument.IsNull(viewData);
        Guard.ThrowIf.Argument.IsNull(objectData);

        // Each call returns a new representation, so every room entry gets its own cached draw
        // state.
        return new RoomViewRepresentation(_eventPublisher, objectData, viewData);
    }
}
