/*
 * Chooses the scope that wraps the export of a view's representations, based on whether the view
 * data asks for a projection. Projection views get a new 2D scope built from the view id, the
 * representations and the three injected projection services. All other views get the single
 * shared 3D instance. The caller receives the scope as IDisposable and ends it by disposing it.
 */
using Eldeza.CadViewDocuments.Projection;
using Eldeza.CadViewDocuments.Projection.GraphicPartsCollector;
using Eldeza.CadViewEntities;
using Eldeza.Core.Container.Attributes;
using Eldeza.Core.Container.LifetimeScopes;
using Eldeza.ModelsRepository.DataCache;
using Eldeza.ModelsRepository.DataCache.ProductViews;
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.Projection;
using Prisarix.Collections.WriteProtected.Constant.List;

namespace Eldeza.CadExportToDwg.Commands.ViewExporter;

/// <inheritdoc cref="IConcurrentRepresentationExportScopeFactory"/>
[InstancePerMatchingLifetimeScope(typeof(IProjectLifetimeTag))]
internal sealed class ConcurrentRepresentationExportScopeFactory : IConcurrentRepresentationExportScopeFactory
{
    #region Private fields

    /// <summary>
    /// The three projection services are not used by this factory itself; they are passed straight
    /// into each 2D scope.
    /// </summary>
    private readonly IConcurrentProjectionBuilder _projectionBuilder;
    private readonly IConcurrentExportProjectionStorage _exportProjectionStorage;
    private readonly IConcurrentProjectionGraphicPartsCollector _projectionGraphicPartsCollector;

    #endregion

    #region Constructors

    /// <summary>
    /// Инициализирует новый экземпляр класса  <see cref="ConcurrentRepresentationExportScopeFactory"/>.
    /// </summary>
    /// <param name="projectionBuilder">Создатель проекции.</param>
    /// <param name="exportProjectionStorage">Хранилище проекции.</param>
    /// <param name="projectionGraphicPartsCollector">Сборщик графических частей проекции.</param>
    /// <exception cref="ArgumentNullException">
    /// <paramref name="projectionBuilder"/>, <paramref name="exportProjectionStorage"/> или
    /// <paramref name="projectionGraphicPartsCollector"/> имеет значение NULL.
    /// </exception>
    public ConcurrentRepresentationExportScopeFactory(IConcurrentExportProjectionStorage exportProjectionStorage,
        IConcurrentProjectionGraphicPartsCollector projectionGraphicPartsCollector, IConcurrentProjectionBuilder projectionBuilder)
    {
        Guard.ThrowIf.Argument.IsNull(projectionBuilder);
        Guard.ThrowIf.Argument.IsNull(exportProjectionStorage);
        Guard.ThrowIf.Argument.IsNull(projectionGraphicPartsCollector);

        _projectionBuilder = projectionBuilder;
        _exportProjectionStorage = exportProjectionStorage;
        _projectionGraphicPartsCollector = projectionGraphicPartsCollector;
    }

    #endregion

    #region Implementation of IConcurrentRepresentationExportScopeFactory

    /// <inheritdoc cref="IConcurrentRepresentationExportScopeFactory.CreateExportScope"/>
    public IDisposable CreateExportScope(IDataCacheEntry<ISpaceDwgViewData> spaceDwgViewData, ConstantList<IViewRepresentation> viewRepresentations)
    {
        Guard.ThrowIf.Argument.IsNull(spaceDwgViewData);
        // ConstantList is a struct, so a default value is rejected through its IsValid flag rather
        // than by a null check.
        Guard.ThrowIf.Argument.IsStructNotInitialized(viewRepresentations.IsValid, nameof(viewRepresentations));

        // With the projection flag set, a fresh RepresentationExportScope2D is made on each call,
        // keyed by a ViewId built from the cache entry's Id. Without the flag, every call returns
        // the same RepresentationExportScope3D.Instance, which takes no view data at all.
        return spaceDwgViewData.GetShowProjection()
            ? new RepresentationExportScope2D(new ViewId(spaceDwgViewData.Id), viewRepresentations, _projectionGraphicPartsCollector,
                _projectionBuilder, _exportProjectionStorage)
            : RepresentationExportScope3D.Instance;
    }

    #endregion
}
