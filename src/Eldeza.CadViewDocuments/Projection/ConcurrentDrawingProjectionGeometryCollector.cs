/*
 * Turns the instance ids chosen in one view into graphic parts for a projection. CollectGeometry
 * finds the view's document through the document container, then passes a lazily built sequence of
 * representations with draw settings to the graphic parts collector, which does the actual
 * collection. Each id is resolved through the document's object id map and gets a visualization
 * draw context at the precision that the scene graphics controller reports for that object. An
 * empty id list, a cancelled token or a view with no document all give
 * ProjectionGraphicParts.Empty.
 */
using Eldeza.CadViewDocuments.Projection.GraphicPartsCollector;
using Eldeza.CadViewEntities;
using Eldeza.CadViewEntities.GraphicDetailLevels;
using Eldeza.Core.Container.Attributes;
using Eldeza.Core.Container.LifetimeScopes;
using Eldeza.MeshDecimation;
using Eldeza.ModelsRepository.DataProvider;
using System.Collections.Generic;
using System.Linq;
using System.Threading;

namespace Eldeza.CadViewDocuments.Projection;

/// <summary>
/// Собирает геометрию для проекции чертежа.
/// </summary>
[InstancePerMatchingLifetimeScope(typeof(IProjectLifetimeTag))]
internal class ConcurrentDrawingProjectionGeometryCollector : IConcurrentDrawingProjectionGeometryCollector
{
    /// <summary>
    /// Source of the per-view document that holds the object id map and the scene graphics
    /// controller.
    /// </summary>
    private readonly IConcurrentDwgViewDocumentContainer _dwgViewDocumentContainer;
    private readonly IConcurrentProjectionGraphicPartsCollector _projectionGraphicPartsCollector;

    /// <summary>
    /// Создаёт экземпляр коллектора геометрии для проекции чертежа.
    /// </summary>
    /// <param name="dwgViewDocumentContainer">Контейнер документов вида.</param>
    /// <param name="projectionGraphicPartsCollector">Коллектор геометрии проекций.</param>
    public ConcurrentDrawingProjectionGeometryCollector(
        IConcurrentDwgViewDocumentContainer dwgViewDocumentContainer,
        IConcurrentProjectionGraphicPartsCollector projectionGraphicPartsCollector)
    {
        Guard.ThrowIf.Argument.IsNull(dwgViewDocumentContainer);
        Guard.ThrowIf.Argument.IsNull(projectionGraphicPartsCollector);

        _dwgViewDocumentContainer = dwgViewDocumentContainer;
        _projectionGraphicPartsCollector = projectionGraphicPartsCollector;
    }

    /// <inheritdoc/>
    public ProjectionGraphicParts CollectGeometry(ViewId viewId, IEnumerable<InstanceId> representationIds, CancellationToken cancellationToken)
    {
        Guard.ThrowIf.Argument.IsNull(representationIds);

        // Если количество известно без прохода по перечислению и равно нулю, возвращаем пустой результат
        if (representationIds.TryGetNonEnumeratedCount(out int count) && count == 0)
        {
            return ProjectionGraphicParts.Empty;
        }

        if (cancellationToken.IsCancellationRequested)
        {
            return ProjectionGraphicParts.Empty;
        }

        if (!_dwgViewDocumentContainer.TryGetDocument(viewId, out DwgViewDocumentReference document))
        {
            return ProjectionGraphicParts.Empty;
        }

        // The sequence is lazy, so map lookups and precision queries run only as the collector
        // enumerates it, after this method's checks have passed.
        IEnumerable<ViewRepresentationWithDrawSettings> caviassRepresentationsWithSettings = EnumerateRepresentationsWithSettings(representationIds, document.DwgViewDocumentObjectIdMap, document.SceneGraphicsController);
        return _projectionGraphicPartsCollector.CollectForViewRepresentations(caviassRepresentationsWithSettings, cancellationToken);
    }

    private static IEnumerable<ViewRepresentationWithDrawSettings> EnumerateRepresentationsWithSettings(IEnumerable<InstanceId> representationIds, IConcurrentDwgViewDocumentObjectIdMap objectIdMap, ISceneGraphicsController sceneGraphicsController)
    {
        // Индексация для получения экземпляров представлений из ключа
        foreach (InstanceId instanceId in representationIds)
        {
            // Ids that the map does not report as topmost, or does not hold at all, are skipped
            // without error.
            if (objectIdMap.TryGetViewRepresentationIfTopmost(instanceId, out IViewRepresentation caviassRepresentation))
            {
                PrecisionRange precision = sceneGraphicsController
                    .ProvideObjectGraphicStateController(instanceId)
                    .GetPrecision();
                EntityDrawContext context = EntityDrawContext.Visualization(precision);
                yield return new ViewRepresentationWithDrawSettings(caviassRepresentation, context);
            }
        }
    }
}
