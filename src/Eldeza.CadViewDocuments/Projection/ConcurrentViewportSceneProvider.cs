using Eldeza.CadViewEntities;
using Eldeza.Core.Container.Attributes;
using Eldeza.Core.Container.LifetimeScopes;
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.Projection;
using Prisarix.Common.ValueObjects.Geometry.Projection;
using Prisarix.Scaffolding;

namespace Eldeza.CadViewDocuments.Projection;

/// <summary>
/// Собирает первичные сцены для проекции образмеривания. Выбираем все объекты документа,
/// кроме служебной графики, и отсекаем их по объёму окна просмотра.
/// </summary>
[InstancePerMatchingLifetimeScope(typeof(IProjectLifetimeTag))]
internal sealed class ConcurrentViewportSceneProvider : IConcurrentViewportSceneProvider
{
    private readonly IConcurrentDwgViewDocumentContainer      _documentContainer;
    private readonly IConcurrentDrawingProjectionGeometryCollector _geometryCollector;
    private readonly IConcurrentShellEntitiesViewportClipper _clipper;
    private readonly IConcurrentSceneMeshConverter    _sceneMeshConverter;
    private readonly IConcurrentAuxiliaryGraphicsFilter _auxiliaryGraphicsFilter;

    public ConcurrentViewportSceneProvider(
        IConcurrentDwgViewDocumentContainer     documentContainer,
        IConcurrentDrawingProjectionGeometryCollector geometryCollector,
        IConcurrentShellEntitiesViewportClipper clipper,
        IConcurrentSceneMeshConverter sceneMeshConverter,
        IConcurrentAuxiliaryGraphicsFilter auxiliaryGraphicsFilter)
    {
        Guard.ThrowIf.Argument.IsNull(documentContainer, nameof(documentContainer));
        Guard.ThrowIf.Argument.IsNull(geometryCollector, nameof(geometryCollector));
        Guard.ThrowIf.Argument.IsNull(clipper,           nameof(clipper));
        Guard.ThrowIf.Argument.IsNull(sceneMeshConverter, nameof(sceneMeshConverter));
        Guard.ThrowIf.Argument.IsNull(auxiliaryGraphicsFilter, nameof(auxiliaryGraphicsFilter));

        _documentContainer   = documentContainer;
        _geometryCollector   = geometryCollector;
        _clipper             = clipper;
        _sceneMeshConverter  = sceneMeshConverter;
        _auxiliaryGraphicsFilter = auxiliaryGraphicsFilter;
    }

    /// <summary>
    /// Собирает сцену для проекции образмеривания в заданном окне просмотра.
    /// </summary>
    /// <param name="viewId">Идентификатор видовой модели</param>
    /// <param name="cullingParameters">Объём окна просмотра для отсечения графики</param>
    /// <param name="cancellationToken">Токен отмены расчёта</param>
    /// <returns>Сцена окна просмотра и количество мешей до и после отсечения</returns>
    public ViewportSceneBuildResult BuildViewportScene(ViewId viewId, ViewportCullingParameters cullingParameters,
        CancellationToken cancellationToken)
    {
        // Если вид был закрыт, то не возвращаем сцен
        if (!_documentContainer.TryGetDocument(viewId, out var document)) 
            return new ViewportSceneBuildResult(EmptyScene, 0, 0);

        // Забираем список объектов документа, исключая при этом служебную графику (рамка, диморфы, грипы,...)
        var instanceIds = ExcludeAuxiliaryGraphics(document.DwgViewDocumentObjectIdMap);

        // С помощью коллектора собираем графику объектов
        var rawParts = _geometryCollector.CollectGeometry(viewId, instanceIds, cancellationToken);
        
        // Обрезаем графику, не попадающую в объём окна просмотра
        var clippedParts = _clipper.Clip(rawParts, cullingParameters, cancellationToken);
        
        // Конверитруем во внутренние сцены
        var scene = _sceneMeshConverter.BuildScene(clippedParts);
        
        // Возвращаем готовую сцену и количество мешей до и после отсечения
        return new ViewportSceneBuildResult(scene, rawParts.TotalMeshCount, clippedParts.TotalMeshCount);
    }
    
    /// <summary>
    /// Исключает из объектов документе объекты, служебной видовой модели.
    /// </summary>
    /// <param name="objectIdMap">ID объектов документа</param>
    /// <returns>Список объектов без служебной графики</returns>
    private IReadOnlyList<InstanceId> ExcludeAuxiliaryGraphics(IConcurrentReadOnlyDwgViewDocumentObjectIdMap objectIdMap)
    {
        var list = new List<InstanceId>();
        
        foreach (var instanceId in objectIdMap.InstanceIds)
        {
            // не удалось получить верхнее - берем ID как есть
            if (!objectIdMap.TryGetViewRepresentationIfTopmost(instanceId, out var viewRepresentation))
                list.Add(instanceId);
            // иначе сравниваем с представлением служебной графики - рамка, диморфы, грипы
            else if(!_auxiliaryGraphicsFilter.IsAuxiliaryGraphicsRepresentation(viewRepresentation))
                list.Add(instanceId);
        }

        return list;
    }
    
    /// <summary>Пустая сцена</summary>
    private static readonly Scene EmptyScene = new([]);
}
