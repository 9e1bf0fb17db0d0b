/*
 * Builds the view representation for fixtures ventilation equipment. The framework hands it the
 * fixture's cached family data and the space DWG view data. It null-checks both and wraps them,
 * with the publisher received at construction, in a new VentilationFixturesViewRepresentation,
 * without any sphere tessellator.
 */
using Eldeza.Core.Container.Attributes;
using Eldeza.Core.Container.LifetimeScopes;
using Eldeza.CadViewDocuments;
using Eldeza.CadViewEntities;
using Eldeza.EventBroker;
using Eldeza.ModelsRepository.DataCache;
using Eldeza.ModelsRepository.DataCache.ProductViews;
using Eldeza.ModelsRepository.VentilationData;

namespace Eldeza.CadVentilationView;

[InstancePerRequest(typeof(IApplicationLifetimeTag))]
internal sealed class VentilationFixturesViewRepresentationCreator :
    RepresentationCreator<ISpaceDwgViewData, IDrawableFamilyDataDefinedByFacade<IFixturesVentilationEquipment>>
{
    /// <summary>
    /// Set once in the constructor and passed to every fixtures representation this creator builds.
    /// </summary>
    private readonly IConcurrentEventPublisher _eventPublisher;

    public VentilationFixturesViewRepresentationCreator(IConcurrentEventPublisher eventPublisher)
    {
        Guard.ThrowIf.Argument.IsNull(eventPublisher);

        _eventPublisher = eventPublisher;
    }

    protected override IViewRepresentation CreateViewRepresentation(IDataCacheEntry<IDrawableFamilyDataDefinedByFacade<IFixturesVentilationEquipment>> objectData, IDataCacheEntry<ISpaceDwgViewData> viewData, IDataCacheEntry<IProductInstanceData> parentProductInstanceData, IConcurrentRepresentationFactory representationFactory, RepresentationCreationContext creationContext)
    {
        Guard.ThrowIf.Argument.IsNull(viewData);
        Guard.ThrowIf.Argument.IsNull(objectData);

        // Both cache entries pass through unchanged.
        return new VentilationFixturesViewRepresentation(_eventPublisher, objectData, viewData);
    }
}
