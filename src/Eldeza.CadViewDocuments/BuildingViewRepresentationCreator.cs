/*
 * Builds BuildingViewRepresentation objects for buildings when the representation framework asks
 * for a view of building family data. The container creates this creator per request within the
 * application lifetime scope, and its constructor receives the event publisher, the symbol parts
 * provider, the application information and the scaling calculator. It passes these same services,
 * together with the cache entries supplied on each call, to every representation it creates, so
 * they are shared across those instances.
 */
using Eldeza.Core.Container.Attributes;
using Eldeza.ModelsRepository.BasicData;
using Eldeza.ModelsRepository.BasicData.Building;
using Eldeza.ModelsRepository.DataCache;
using Eldeza.ModelsRepository.DataCache.ProductViews;
using Eldeza.ModelsRepository.DefaultFamilyParameters;
using Eldeza.ModelRepository.CommonFamilyHelpers.GraphicSymbols;
using Eldeza.Application;
using Eldeza.CadViewEntities;
using Eldeza.Core.Container.LifetimeScopes;
using Eldeza.EventBroker;
using Prisarix.Common.ValueObjects.Common;
using Prisarix.Common.ValueObjects.Geometry;

namespace Eldeza.CadViewDocuments;

[InstancePerRequest(typeof(IApplicationLifetimeTag))]
internal sealed class BuildingViewRepresentationCreator :
    RepresentationCreator<ISpaceDwgViewData, IDrawableFamilyDataDefinedByFacade<IBuilding>>
{
    private readonly IConcurrentEventPublisher _eventPublisher;
    private readonly IConcurrentGraphicSymbolPartsProvider _graphicSymbolPartsProvider;
    private readonly IApplicationInformation _applicationInformation;
    private readonly IConcurrentGraphicSymbolScalingMatrixCalculator _scalingMatrixCalculator;

    public BuildingViewRepresentationCreator(
        IConcurrentEventPublisher eventPublisher,
        IConcurrentGraphicSymbolPartsProvider graphicSymbolPartsProvider,
        IApplicationInformation applicationInformation,
        IConcurrentGraphicSymbolScalingMatrixCalculator scalingMatrixCalculator)
    {
        Guard.ThrowIf.Argument.IsNull(scalingMatrixCalculator);
        Guard.ThrowIf.Argument.IsNull(applicationInformation);
        Guard.ThrowIf.Argument.IsNull(graphicSymbolPartsProvider);
        Guard.ThrowIf.Argument.IsNull(eventPublisher);
        _eventPublisher = eventPublisher;
        _graphicSymbolPartsProvider = graphicSymbolPartsProvider;
        _applicationInformation = applicationInformation;
        _scalingMatrixCalculator = scalingMatrixCalculator;
    }

    /// <summary>
    /// Only the object and view data entries are checked for null, because the new representation
    /// needs just these two; each call returns a new instance.
    /// </summary>
    protected override IViewRepresentation CreateViewRepresentation(
        IDataCacheEntry<IDrawableFamilyDataDefinedByFacade<IBuilding>> objectData,
        IDataCacheEntry<ISpaceDwgViewData> viewData,
        IDataCacheEntry<IProductInstanceData> parentProductInstanceData,
        IConcurrentRepresentationFactory representationFactory,
        RepresentationCreationContext creationContext)
    {
        Guard.ThrowIf.Argument.IsNull(viewData);
        Guard.ThrowIf.Argument.IsNull(objectData);
        return new BuildingViewRepresentation(
            _eventPublisher,
            objectData,
            viewData,
            _graphicSymbolPartsProvider,
            _applicationInformation,
            _scalingMatrixCalculator);
    }
}
