/*
 * Builds sphere representations for system-enter ventilation equipment. The base constructor
 * creates one tessellator from the factory before the null checks here run. Each call to
 * CreateViewRepresentation then null-checks the cache entries and builds a new
 * VentilationSystemEnterViewRepresentation from the shared publisher, both entries and that
 * tessellator.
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
internal sealed class VentilationSystemEnterViewRepresentationCreator :
    VentilationEquipmentWithOnePointViewRepresentationCreator<ISystemEnterVentilationEquipment>
{
    /// <summary>
    /// Set once in the constructor and reused for every system-enter representation this creator
    /// builds.
    /// </summary>
    private readonly IConcurrentEventPublisher _eventPublisher;

    public VentilationSystemEnterViewRepresentationCreator(IConcurrentEventPublisher eventPublisher, IConcurrentSphereTessellatorFactory sphereTessellatorFactory) : base(sphereTessellatorFactory)
    {
        Guard.ThrowIf.Argument.IsNull(eventPublisher);
        Guard.ThrowIf.Argument.IsNull(sphereTessellatorFactory);

        _eventPublisher = eventPublisher;
    }

    protected override IViewRepresentation CreateViewRepresentation(IDataCacheEntry<IDrawableFamilyDataDefinedByFacade<ISystemEnterVentilationEquipment>> objectData, IDataCacheEntry<ISpaceDwgViewData> viewData, IDataCacheEntry<IProductInstanceData> parentProductInstanceData, IConcurrentRepresentationFactory representationFactory, RepresentationCreationContext creationContext)
    {
        Guard.ThrowIf.Argument.IsNull(viewData);
        Guard.ThrowIf.Argument.IsNull(objectData);

        // Every representation from this creator receives the same tessellator, so all of their
        // spheres share one resolution of 20 horizontal and 20 vertical lines.
        return new VentilationSystemEnterViewRepresentation(_eventPublisher, objectData, viewData, SphereTessellator);
    }
}
