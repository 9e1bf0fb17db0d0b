/*
 * Builds the drawing wrappers that an entity draws through, in world or viewport form. Native
 * geometry is scaled by the view's drawing scale, and a Z-axis projection layer is added when the
 * view's data entry asks for one. Each public entry point checks its arguments, reads the scale
 * from the cache entry and wraps the native geometry (and viewport). It then hands off to one of
 * two private helpers, which attach a line-type converter bound to the caller's entity database.
 * The projection variants fall back to the plain path when GetShowProjection is false. Otherwise
 * they resolve a projection provider and family instance id for the draw kind.
 */
using Eldeza.CadPlatform.Drawing;
using Eldeza.CadPlatform.CadObjectInheritors;
using Eldeza.Core.Container.Attributes;
using Eldeza.Core.Container.LifetimeScopes;
using Eldeza.MeshDecimation;
using Eldeza.ModelsRepository.DataCache;
using Eldeza.ModelsRepository.DataCache.ProductViews;
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.ParametricModeling.PersistentCaches;
using Eldeza.Projection;
using Prisarix.CadInterop.Objects.Primitives;
using Prisarix.Common.Guard;
using Prisarix.Common.InternationalSystemOfUnits;
using LineTypeToObjectIdConverter = Eldeza.CadViewEntities.EntityTraitsConverters.LineTypeToObjectIdConverter;

namespace Eldeza.CadViewEntities;

[InstancePerMatchingLifetimeScope(typeof(IProjectLifetimeTag))]
public sealed class ConcurrentGiDrawForVisualisationCreator : IConcurrentGiDrawForVisualisationCreator
{
    /// <summary>
    /// Fallback used when projectionStorageDataProvider is null: it pairs the no-op projection
    /// provider with an empty instance id.
    /// </summary>
    private static readonly ProjectionStorageData DefaultProjectionStorageData =
        new ProjectionStorageData(NoOpDrawingProjectionProvider.Instance, InstanceId.Empty);
    /// <summary>
    /// Project-scoped collaborators shared by every call. The converter is re-wrapped per call with
    /// the caller's database, and the builder and meshes provider are handed to the projection
    /// geometry.
    /// </summary>
    private readonly IConcurrentLineTypeToObjectIdConverter _lineTypeToObjectIdConverter;
    private readonly IConcurrentProjectionOfGraphicCreator _projectionOfGraphicCreator;
    private readonly IConcurrentIsolatedProjectionBuilder _isolatedProjectionBuilder;
    private readonly IConcurrentParametricMeshesProvider _parametricMeshesProvider;
    
    public ConcurrentGiDrawForVisualisationCreator(IConcurrentLineTypeToObjectIdConverter lineTypeToObjectIdConverter,
        IConcurrentProjectionOfGraphicCreator projectionOfGraphicCreator,
        IConcurrentIsolatedProjectionBuilder isolatedProjectionBuilder,
        IConcurrentParametricMeshesProvider parametricMeshesProvider)
    {
        // Null collaborators are rejected here, so the draw methods never re-check the injected
        // fields.
        Guard.ThrowIf.Argument.IsNull(parametricMeshesProvider);
        Guard.ThrowIf.Argument.IsNull(isolatedProjectionBuilder);
        Guard.ThrowIf.Argument.IsNull(projectionOfGraphicCreator);
        Guard.ThrowIf.Argument.IsNull(lineTypeToObjectIdConverter);
        _lineTypeToObjectIdConverter = lineTypeToObjectIdConverter;
        _projectionOfGraphicCreator = projectionOfGraphicCreator;
        _isolatedProjectionBuilder = isolatedProjectionBuilder;
        _parametricMeshesProvider = parametricMeshesProvider;
    }

    /// <summary>
    /// Plain world draw: the geometry is scaled by the entry's drawing scale but never projected,
    /// whatever GetShowProjection says.
    /// </summary>
    public IGiWorldDraw CreateWorldDrawWithoutProjection(Prisarix.CadInterop.Objects.Primitives.IGiWorldDraw giWorldDraw,
        IEntityDatabaseProvider databaseProvider, IDataCacheEntry<ISpaceDwgViewData> dwgViewDataEntry)
    {
        Guard.ThrowIf.Argument.IsNull(dwgViewDataEntry);
        Guard.ThrowIf.Argument.IsNull(databaseProvider);
        Guard.ThrowIf.Argument.IsNull(giWorldDraw);
        
        var dwgScale = dwgViewDataEntry.GetDwgScaleOrDefault();
        var worldGeometry = new GiWorldGeometry(giWorldDraw.Geometry(), dwgScale);
        
        return CreateWorldDrawWithoutProjection(giWorldDraw, worldGeometry, databaseProvider);
    }
    
    /// <summary>
    /// Both the geometry and the viewport wrapper get the same scale read from the entry.
    /// </summary>
    public IGiViewportDraw CreateViewportDrawWithoutProjection(Prisarix.CadInterop.Objects.Primitives.IGiViewportDraw giViewportDraw,
        IEntityDatabaseProvider databaseProvider, IDataCacheEntry<ISpaceDwgViewData> dwgViewDataEntry)
    {
        Guard.ThrowIf.Argument.IsNull(dwgViewDataEntry);
        Guard.ThrowIf.Argument.IsNull(databaseProvider);
        Guard.ThrowIf.Argument.IsNull(giViewportDraw);
        
        var dwgScale = dwgViewDataEntry.GetDwgScaleOrDefault();
        var viewportGeometry = new GiViewportGeometry(giViewportDraw.Geometry(), dwgScale);
        var viewport = new GiViewport(giViewportDraw.Viewport(), dwgScale);
        
        return CreateViewportDraw(giViewportDraw, databaseProvider, viewportGeometry, viewport);
    }

    public IGiWorldDraw CreateWorldDraw(Prisarix.CadInterop.Objects.Primitives.IGiWorldDraw giWorldDraw, IEntityDatabaseProvider databaseProvider,
        IDataCacheEntry<ISpaceDwgViewData> dwgViewDataEntry, PrecisionRange precisionRange, EntityDrawKind entityDrawKind,
        Func<EntityDrawKind, ProjectionStorageData>? projectionStorageDataProvider)
    {
        Guard.ThrowIf.Argument.IsNull(dwgViewDataEntry);
        Guard.ThrowIf.Argument.IsNull(databaseProvider);
        Guard.ThrowIf.Argument.IsNull(giWorldDraw);
        
        // With projection turned off, the precision range, draw kind and storage delegate are all
        // ignored and the call reduces to the plain overload.
        if (!dwgViewDataEntry.GetShowProjection())
        {
            return CreateWorldDrawWithoutProjection(giWorldDraw, databaseProvider, dwgViewDataEntry);
        }

        // The delegate is asked once per call for this draw kind. If no delegate is given, the
        // static default supplies the provider and family instance id.
        var (projectionProvider, projectionFamilyInstanceId) 
            = projectionStorageDataProvider?.Invoke(entityDrawKind) ?? DefaultProjectionStorageData;
        
        var dwgScale = dwgViewDataEntry.GetDwgScaleOrDefault();
        var worldGeometry = new GiWorldGeometry(giWorldDraw.Geometry(), dwgScale);
        // The projection geometry wraps the already scaled geometry, not the native one, and
        // carries the precision range and draw kind it needs to build projections.
        var geometryWithProjection = new GiWorldGeometryWithZAxisProjection(worldGeometry, dwgViewDataEntry,
            _isolatedProjectionBuilder, projectionProvider, _parametricMeshesProvider, projectionFamilyInstanceId,
            entityDrawKind, precisionRange);
        // The inner draw is built on the projection geometry and then wrapped again, so the outer
        // draw holds both that draw and the same geometry instance.
        var worldDraw = CreateWorldDrawWithoutProjection(giWorldDraw, geometryWithProjection, databaseProvider);
        
        return new GiWorldDrawWithZAxisProjection(worldDraw, geometryWithProjection, dwgViewDataEntry,
            _projectionOfGraphicCreator);
    }

    public IGiViewportDraw CreateViewportDraw(Prisarix.CadInterop.Objects.Primitives.IGiViewportDraw giViewportDraw, IEntityDatabaseProvider databaseProvider,
        IDataCacheEntry<ISpaceDwgViewData> dwgViewDataEntry, PrecisionRange precisionRange, EntityDrawKind entityDrawKind,
        Func<EntityDrawKind, ProjectionStorageData>? projectionStorageDataProvider)
    {
        Guard.ThrowIf.Argument.IsNull(dwgViewDataEntry);
        Guard.ThrowIf.Argument.IsNull(databaseProvider);
        Guard.ThrowIf.Argument.IsNull(giViewportDraw);

        if (!dwgViewDataEntry.GetShowProjection())
        {
            return CreateViewportDrawWithoutProjection(giViewportDraw, databaseProvider, dwgViewDataEntry);
        }
        
        var (projectionProvider, projectionFamilyInstanceId) 
            = projectionStorageDataProvider?.Invoke(entityDrawKind) ?? DefaultProjectionStorageData;
        
        var dwgScale = dwgViewDataEntry.GetDwgScaleOrDefault();
        var viewportGeometry = new GiViewportGeometry(giViewportDraw.Geometry(), dwgScale);
        // Unlike the world path, no projection-of-graphic creator is used here. Instead the
        // viewport is also wrapped, with the same projection geometry instance.
        var geometryWithZAxisProjection = new GiViewportGeometryWithZAxisProjection(viewportGeometry, dwgViewDataEntry,
            _isolatedProjectionBuilder, projectionProvider, _parametricMeshesProvider, projectionFamilyInstanceId,
            entityDrawKind, precisionRange);
        var viewport = new GiViewport(giViewportDraw.Viewport(), dwgScale);
        var viewportWithProjection = new GiViewportWithZAxisProjection(viewport, geometryWithZAxisProjection);
        
        return CreateViewportDraw(giViewportDraw, databaseProvider, geometryWithZAxisProjection, viewportWithProjection);
    }
    
    /// <summary>
    /// Each call creates a fresh converter bound to the caller's database while reusing the
    /// injected project-wide converter.
    /// </summary>
    private IGiWorldDraw CreateWorldDrawWithoutProjection(Prisarix.CadInterop.Objects.Primitives.IGiWorldDraw giWorldDraw, IGiWorldGeometry worldGeometry,
        IEntityDatabaseProvider databaseProvider)
    {
        var lineTypeToObjectIdConverter =
            new LineTypeToObjectIdConverter(databaseProvider, _lineTypeToObjectIdConverter);
        return new GiWorldDraw(giWorldDraw, worldGeometry, lineTypeToObjectIdConverter);
    }
    
    /// <summary>
    /// Shared by both viewport entry points; it receives either plain or projection-aware geometry
    /// and viewport, and treats them alike.
    /// </summary>
    private IGiViewportDraw CreateViewportDraw(Prisarix.CadInterop.Objects.Primitives.IGiViewportDraw giViewportDraw, IEntityDatabaseProvider databaseProvider,
        IGiViewportGeometry viewportGeometry, IGiViewport viewport)
    {
        var lineTypeToObjectIdConverter =
            new LineTypeToObjectIdConverter(databaseProvider, _lineTypeToObjectIdConverter);  
        return new GiViewportDraw(giViewportDraw, viewportGeometry, viewport, lineTypeToObjectIdConverter);
    }
}
