/*
 * Builds one projection coordinator per view. Each coordinator gets the document container,
 * projection storage, geometry collector, projection builder, exception logger, auxiliary-graphics
 * filter and event publisher held by this creator, plus its own BVH updater, which wraps a
 * bounding-box calculator over that same filter.
 */
using Eldeza.Core.Container.Attributes;
using Eldeza.Core.Container.LifetimeScopes;
using Eldeza.EventBroker;
using Eldeza.Infrastructure.Model.Exceptions;
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.Projection;
using Prisarix.Scaffolding;

namespace Eldeza.CadViewDocuments.Projection;

/// <summary>
/// Создает координаторы проекции видовых моделей
/// </summary>
[InstancePerMatchingLifetimeScope(typeof(IProjectLifetimeTag))]
internal sealed class ConcurrentProjectionCoordinatorCreator : IConcurrentProjectionCoordinatorCreator
{
    private readonly IConcurrentReadOnlyDwgViewDocumentContainer     _documentContainer;
    private readonly IConcurrentDrawingProjectionStorage                 _projectionStorage;
    private readonly IConcurrentDrawingProjectionGeometryCollector _geometryCollector;
    private readonly IConcurrentProjectionBuilder                          _projectionBuilder;
    private readonly IConcurrentExceptionLogger            _exceptionLogger;
    private readonly IConcurrentAuxiliaryGraphicsFilter    _auxiliaryGraphicsFilter;
    private readonly IConcurrentEventPublisher             _eventPublisher;

    public ConcurrentProjectionCoordinatorCreator(IConcurrentReadOnlyDwgViewDocumentContainer documentContainer,
        IConcurrentDrawingProjectionStorage                               projectionStorage,
        IConcurrentDrawingProjectionGeometryCollector          geometryCollector,
        IConcurrentProjectionBuilder                           projectionBuilder,
        IConcurrentExceptionLogger                 exceptionLogger,
        IConcurrentAuxiliaryGraphicsFilter             auxiliaryGraphicsFilter,
        IConcurrentEventPublisher                              eventPublisher)
    {
        // Checking here makes a missing dependency fail when the creator is constructed rather
        // than at the first Create call, where the coordinator's constructor would throw the same
        // way.
        Guard.ThrowIf.Argument.IsNull(documentContainer, nameof(documentContainer));
        Guard.ThrowIf.Argument.IsNull(projectionStorage, nameof(projectionStorage));
        Guard.ThrowIf.Argument.IsNull(geometryCollector, nameof(geometryCollector));
        Guard.ThrowIf.Argument.IsNull(projectionBuilder, nameof(projectionBuilder));
        Guard.ThrowIf.Argument.IsNull(exceptionLogger,   nameof(exceptionLogger));
        Guard.ThrowIf.Argument.IsNull(auxiliaryGraphicsFilter, nameof(auxiliaryGraphicsFilter));
        Guard.ThrowIf.Argument.IsNull(eventPublisher,    nameof(eventPublisher));
        
        _documentContainer   = documentContainer;
        _projectionStorage   = projectionStorage;
        _geometryCollector   = geometryCollector;
        _projectionBuilder   = projectionBuilder;
        _exceptionLogger     = exceptionLogger;
        _auxiliaryGraphicsFilter = auxiliaryGraphicsFilter;
        _eventPublisher      = eventPublisher;
    }

    /// <summary>
    /// Создает координатор проекции для заданной видовой модели
    /// </summary>
    /// <param name="viewId">Идентификатор видовой модели</param>
    /// <returns>Созданный координатор проекции</returns>
    public IConcurrentProjectionCoordinator Create(ViewId viewId)
    {
        // Both objects are created per call, so no two coordinators share an updater instance. The
        // calculator receives the same auxiliary-graphics filter that the coordinator later uses
        // to drop auxiliary representations from its rebuild batches.
        var boundingBoxCalculator = new ProjectionBoundingBoxCalculator(_auxiliaryGraphicsFilter);
        var bvhUpdater = new ProjectionBvhUpdater(boundingBoxCalculator);
        
        // The coordinator starts its long-running processing loop inside its constructor, so the
        // returned object is already working. The caller must dispose it to stop that loop and
        // remove this view's projections from storage.
        return new ConcurrentProjectionCoordinator(viewId, _documentContainer, _projectionStorage, _geometryCollector,
            _projectionBuilder, bvhUpdater, _exceptionLogger, _auxiliaryGraphicsFilter, _eventPublisher);
    }
}
