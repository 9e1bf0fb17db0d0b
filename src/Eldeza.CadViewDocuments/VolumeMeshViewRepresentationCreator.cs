/*
 * Builds a VolumeMeshViewRepresentation for static graphic family data in a space DWG view,
 * handing each new representation the single event publisher this creator was constructed with.
 */
using Eldeza.CadViewEntities;
using Eldeza.Core.Container.Attributes;
using Eldeza.Core.Container.LifetimeScopes;
using Eldeza.EventBroker;
using Eldeza.ModelsRepository.BasicData;
using Eldeza.ModelsRepository.DataCache;
using Eldeza.ModelsRepository.DataCache.ProductViews;
using Prisarix.Extensions;

namespace Eldeza.CadViewDocuments;

[InstancePerRequest(typeof(IApplicationLifetimeTag))]
internal sealed class VolumeMeshViewRepresentationCreator : RepresentationCreator<ISpaceDwgViewData, IDrawableFamilyDataDefinedByFacade<IStaticGraphic>>
{
    private readonly IConcurrentEventPublisher _eventPublisher;

    public VolumeMeshViewRepresentationCreator(IConcurrentEventPublisher eventPublisher)
    {
        Guard.ThrowIf.Argument.IsNull(eventPublisher);
        _eventPublisher = eventPublisher;
    }

    /// <summary>
    /// View data is checked before object data, so a null in either throws before any
    /// representation is constructed.
    /// </summary>
    protected override IViewRepresentation CreateViewRepresentation(IDataCacheEntry<IDrawableFamilyDataDefinedByFacade<IStaticGraphic>> objectData, IDataCacheEntry<ISpaceDwgViewData> viewData, IDataCacheEntry<IProductInstanceData> parentProductInstanceData, IConcurrentRepresentationFactory representationFactory, RepresentationCreationContext creationContext)
    {
        Guard.ThrowIf.Argument.IsNull(viewData);
        Guard.ThrowIf.Argument.IsNull(objectData);

        return new VolumeMeshViewRepresentation(_eventPublisher, objectData, viewData);
    }
}
