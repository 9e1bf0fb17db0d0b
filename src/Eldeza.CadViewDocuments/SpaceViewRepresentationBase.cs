/*
 * Adapts cached drawable data to the CAD entity calls for one space view representation. It keeps
 * a snapshot of the cached data and a resolved layer slice, and the invalidation methods refresh
 * both. Every world and viewport draw passes through layer-state culling, an optional draw wrapper
 * and a layer override before the subclass draws. SubTransformBy and SubMoveGripPointsAt change
 * nothing locally; they only publish events that carry the representation's Id. Until SetUpDraw
 * runs, draws are not wrapped, and until InvalidateLayers finds a slice, nothing is culled or
 * re-layered, because those fields stay null.
 */
using System.Diagnostics.CodeAnalysis;
using Eldeza.CadViewEntities;
using Eldeza.CadViewEntities.DrawReplacement;
using Eldeza.CadViewEntities.GraphicDetailLevels;
using Eldeza.CadViewEntities.Layers;
using Eldeza.Editor.Basic.Events.Griping;
using Eldeza.Editor.Basic.Events.Moving;
using Eldeza.EventBroker;
using Eldeza.ModelsRepository.BasicData;
using Eldeza.ModelsRepository.DataCache;
using Eldeza.ModelsRepository.DataCache.ProductViews;
using Eldeza.ModelsRepository.DataProvider;
using Prisarix.CadInterop.Objects;
using Prisarix.CadInterop.Objects.CustomObjects;
using Prisarix.CadInterop.Objects.Primitives;
using Prisarix.Collections.WriteProtected.Constant.List;
using Prisarix.Common.InternationalSystemOfUnits;
using Prisarix.Common.ValueObjects.Common;
using DrawableAttributes = Prisarix.CadInterop.Objects.CustomObjects.DrawableAttributes;
using GraphicController = Eldeza.CadViewEntities.GraphicController;
using IGiViewportDraw = Eldeza.CadViewEntities.IGiViewportDraw;
using IGiWorldDraw = Eldeza.CadViewEntities.IGiWorldDraw;

namespace Eldeza.CadViewDocuments;

public abstract class SpaceViewRepresentationBase<TData> : IViewRepresentation
    where TData : class, IDrawableObjectData
{
    /// <summary>
    /// Source of the data snapshot; its Id also selects the draw wrappers that SetUpDraw fetches.
    /// </summary>
    private readonly IDataCacheEntry<TData> _dataCache;
    private readonly IConcurrentEventPublisher _eventPublisher;

    /// <summary>
    /// Volatile because InvalidateLayers replaces it while the draw methods read it. Each draw
    /// copies it once to a local, so the null check, the culling test and the layer override all
    /// see the same slice. It stays null until InvalidateLayers finds a slice.
    /// </summary>
    private volatile RepresentationLayerSlice? _layerSlice;
    /// <summary>
    /// Null until SetUpDraw runs; while it is null, the draw methods use the incoming draw object
    /// unwrapped.
    /// </summary>
    private volatile Func<IGiWorldDraw, IGiWorldDraw>? _worldDrawFactory;
    private volatile Func<IGiViewportDraw, IGiViewportDraw>? _viewportDrawFactory;
    /// <summary>
    /// Written only by SynchronizeDataCacheSlice, which the constructor and the graphic and CAD
    /// invalidation paths call; subclasses read it through DataCacheSlice.
    /// </summary>
    private volatile TData _dataCacheSlice = null!;

    public abstract ProductInstanceOrFamilyId Id { get; }

    protected abstract void SetUpDrawInner(IProductInstanceDrawReplacement<IGiWorldDraw> worldDrawReplacement,
        IProductInstanceDrawReplacement<IGiViewportDraw> viewportDrawReplacement);

    protected abstract bool DrawViewRepresentationInner(IGiWorldDraw worldDraw, EntityController entityController,
        GripOffsetsProvider<ICustomGripData> customGripOffsetsProvider, EntityDrawContext drawContext);

    protected abstract void DrawViewRepresentationInner(IGiViewportDraw viewportDraw, EntityController entityController,
        GripOffsetsProvider<ICustomGripData> customGripOffsetsProvider, EntityDrawContext drawContext);

    public abstract void PreErase(bool erasing);

    public abstract IEnumerable<ICustomGripData> SubGetCustomGripPoints(EntityController entityController,
        TransformationMatrix? ownerTransformation);

    public abstract BoundingBox3D GetBoundBox();

    protected SpaceViewRepresentationBase(IConcurrentEventPublisher eventPublisher, IDataCacheEntry<TData> dataCache,
        IDataCacheEntry<ISpaceDwgViewData> dwgViewData)
    {
        Guard.ThrowIf.Argument.IsNull(eventPublisher);
        Guard.ThrowIf.Argument.IsNull(dataCache);
        Guard.ThrowIf.Argument.IsNull(dwgViewData);

        _eventPublisher = eventPublisher;
        _dataCache = dataCache;
        DwgViewDataEntry = dwgViewData;

        // Takes the first snapshot here, so DataCacheSlice has a value before any invalidation
        // call.
        SynchronizeDataCacheSlice();
    }

    /// <summary>
    /// Falls back to the identity matrix whenever TryGetTransformation reports false, which the
    /// base implementation always does.
    /// </summary>
    public TransformationMatrixStruct Transformation =>
        TryGetTransformation(out var transformation) ? transformation : TransformationMatrix.Identity;

    protected virtual bool TryGetTransformation([NotNullWhen(true)] out TransformationMatrix? transformation)
    {
        transformation = null;
        return false;
    }

    public IDataCacheEntry<ISpaceDwgViewData> DwgViewDataEntry { get; }

    public virtual bool IsTransformable => true;

    public virtual bool ShouldCullByCustomFilter()
    {
        return false;
    }

    /// <summary>
    /// Gives ObjectId.Null before InvalidateLayers has run, or when it found no slice.
    /// </summary>
    public ObjectId LayerId => _layerSlice?.Id ?? ObjectId.Null;

    /// <summary>
    /// The element layer; whether its 2D (projection) settings apply is told to the layers
    /// controller by GetShowProjection.
    /// </summary>
    protected virtual Layer DefaultLayer => Layer.Element;

    /// <summary>
    /// Passed to TryGetLayerSlice in InvalidateLayers together with DefaultLayer and the projection
    /// flag; the base supplies no overriding name.
    /// </summary>
    protected virtual string? OverridingLayerName => null;

    protected bool GetShowProjection()
    {
        return Eldeza.CadViewEntities.ViewRepresentationExtensions.GetShowProjection(this);
    }

    public virtual bool HasGraphicDetailLevels => false;

    protected TData DataCacheSlice => _dataCacheSlice;

    public void SetUpDraw(IProductInstanceDrawReplacement<IGiWorldDraw> worldDrawReplacement, IProductInstanceDrawReplacement<IGiViewportDraw> viewportDrawReplacement)
    {
        Guard.ThrowIf.Argument.IsNull(worldDrawReplacement);
        Guard.ThrowIf.Argument.IsNull(viewportDrawReplacement);

        // The subclass hook runs first, and only then are the wrapper factories stored.
        SetUpDrawInner(worldDrawReplacement, viewportDrawReplacement);
        // Both factories are looked up by the data cache entry's Id and are applied on every later
        // draw.
        _worldDrawFactory = worldDrawReplacement.Provide(_dataCache.Id);
        _viewportDrawFactory = viewportDrawReplacement.Provide(_dataCache.Id);
    }

    public virtual void ConfigureGraphicDetailLevels(GraphicDetailsInformationCollector collector)
    {
    }

    public void InvalidateGraphicParts(GraphicController graphicController)
    {
        // Refreshes the snapshot first, so InvalidateGraphicPartsImpl and later draws see the
        // current cached data.
        SynchronizeDataCacheSlice();
        InvalidateGraphicPartsImpl(graphicController);
    }

    protected virtual void InvalidateGraphicPartsImpl(GraphicController graphicController)
    {
    }

    public void InvalidateCadParts(CadController cadController)
    {
        SynchronizeDataCacheSlice();
        InvalidateCadPartsImpl(cadController);
    }

    protected virtual void InvalidateCadPartsImpl(CadController cadController)
    {
    }

    public void InvalidateLayers(LayersController layersController)
    {
        // A null result overwrites any earlier slice, which switches off both layer culling and
        // the layer override for later draws.
        var layerSlice = layersController.TryGetLayerSlice(OverridingLayerName, DefaultLayer, GetShowProjection());
        _layerSlice = layerSlice;
        // With a slice, the inner hook gets a controller scoped to that layer as its current
        // context; without one, it gets the original controller.
        var layerController = layerSlice == null ? layersController : layersController.WithCurrentContextLayer(layerSlice.Id);
        InvalidateLayersInner(layerController);
    }

    protected virtual void InvalidateLayersInner(LayersController layersController)
    {
    }

    public virtual void DwgIn(IIdReader idReader)
    {
    }

    public virtual void DwgOut(IIdWriter idWriter)
    {
    }

    public bool DrawViewRepresentation(IGiWorldDraw worldDraw, EntityController entityController, GripOffsetsProvider<ICustomGripData> customGripOffsetsProvider, EntityDrawContext drawContext)
    {
        Guard.ThrowIf.Argument.IsNull(worldDraw);

        // Single read of the volatile field, so a concurrent InvalidateLayers cannot swap the
        // slice midway through this draw.
        var layerSlice = _layerSlice;

        // A culled representation draws nothing and returns true, skipping the wrapper, the layer
        // override and the subclass.
        if (ShouldCullByLayerState(drawContext, layerSlice))
            return true;

        // The wrapper from SetUpDraw may replace the draw object; if no factory is set, or it
        // returns null, the original is used.
        worldDraw = _worldDrawFactory?.Invoke(worldDraw) ?? worldDraw;

        // The cookie is disposed at the end of the method, after the subclass has drawn.
        using var subEntityTraitsCookie = new LazySubEntityTraitsCookie(worldDraw.SubEntityTraits());

        // An inherited slice leaves the layer as the draw context already has it; only a slice
        // from another source forces its own layer onto sub-entities.
        if (layerSlice != null && layerSlice.Source != RepresentationLayerSource.Inherited)
            subEntityTraitsCookie.SetLayer(layerSlice.Id);

        return DrawViewRepresentationInner(worldDraw, entityController, customGripOffsetsProvider, drawContext);
    }

    public void DrawViewRepresentation(IGiViewportDraw viewportDraw, EntityController entityController,
        GripOffsetsProvider<ICustomGripData> customGripOffsetsProvider, EntityDrawContext drawContext)
    {
        Guard.ThrowIf.Argument.IsNull(viewportDraw);

        var layerSlice = _layerSlice;

        // Same culling, wrapping and layer rules as the world draw, but nothing is returned.
        if (ShouldCullByLayerState(drawContext, layerSlice))
            return;

        viewportDraw = _viewportDrawFactory?.Invoke(viewportDraw) ?? viewportDraw;

        using var subEntityTraitsCookie = new LazySubEntityTraitsCookie(viewportDraw.SubEntityTraits());

        if (layerSlice != null && layerSlice.Source != RepresentationLayerSource.Inherited)
            subEntityTraitsCookie.SetLayer(layerSlice.Id);

        DrawViewRepresentationInner(viewportDraw, entityController, customGripOffsetsProvider, drawContext);
    }

    public bool SubWorldDraw(IGiWorldDraw worldDraw, EntityController entityController,
        GripOffsetsProvider<ICustomGripData> customGripOffsetsProvider, EntityDrawContext drawContext)
    {
        Guard.ThrowIf.Argument.IsNull(worldDraw);

        // Forwards unchanged; all culling and wrapping happen in DrawViewRepresentation.
        return DrawViewRepresentation(worldDraw, entityController, customGripOffsetsProvider, drawContext);
    }

    public void SubViewportDraw(IGiViewportDraw viewportDraw, EntityController entityController,
        GripOffsetsProvider<ICustomGripData> customGripOffsetsProvider, EntityDrawContext drawContext)
    {
        Guard.ThrowIf.Argument.IsNull(viewportDraw);

        DrawViewRepresentation(viewportDraw, entityController, customGripOffsetsProvider, drawContext);
    }

    private bool ShouldCullByLayerState(EntityDrawContext drawContext, RepresentationLayerSlice? layerSlice)
    {
        // Without a resolved slice there is no visibility state to test, so nothing is culled.
        if (layerSlice == null)
            return false;

        // The draw context maps the slice's visibility state to a render kind, and the overridable
        // inner test decides from that kind.
        var layerRenderKind = drawContext.GetLayerRenderKind(layerSlice.VisibilityState);
        return ShouldCullByLayerStateInner(layerRenderKind);
    }

    protected virtual bool ShouldCullByLayerStateInner(LayerRenderKind layerRenderKind)
    {
        // Culls only a layer that must add nothing to the view's geometry.
        return layerRenderKind == LayerRenderKind.NotRenderable;
    }

    protected virtual void ViewportDraw(IGiViewportDraw viewportDraw, EntityController entityController, EntityDrawContext drawContext)
    {
    }

    public void SubTransformBy(TransformationMatrix viewXform)
    {
        Guard.ThrowIf.Argument.IsNull(viewXform);

        // Applies nothing locally: the move is published as an event carrying this
        // representation's Id and the matrix.
        _eventPublisher.Publish(typeof(MoveSpaceObjectEventArgs), new MoveSpaceObjectEventArgs(Id, viewXform));
    }

    public virtual void SubMoveGripPointsAt(ICustomGripData[] customGripDatas, SpaceVector offset)
    {
        Guard.ThrowIf.Argument.IsNull(customGripDatas);

        // The moved grips are copied into a constant list and published together with the view id
        // from DwgViewDataEntry and the offset.
        var grips = GetGrips(customGripDatas);
        _eventPublisher.Publish(typeof(GripSpaceObjectMovedEventArgs), new GripSpaceObjectMovedEventArgs(Id, new ViewId(DwgViewDataEntry.Id), offset, grips));
    }

    public virtual Position3D[] SubGetOsnapPoints(EntityController entityController, OsnapMode osnapMode,
        GsMarker gsSelectionMark, Position3D pickPoint, Position3D lastPoint, in TransformationMatrixStruct worldToDisplayTransformation)
    {
        // By default the representation offers no object snap points.
        return [];
    }

    public bool SubGetDynamicUCSPE(Plane3D viewPlane, [MaybeNullWhen(false)] out Plane3D plane, out Position3D[] vertices, out int[] indices,
        out Meter distToEdge, out Distance objWidth, out Distance objHeight)
    {
        Guard.ThrowIf.Argument.IsNull(viewPlane);

        return GetDynamicUCSPE(viewPlane, out plane, out vertices, out indices, out distToEdge, out objWidth, out objHeight);
    }

    protected virtual bool GetDynamicUCSPE(Plane3D viewPlane, [MaybeNullWhen(false)] out Plane3D plane, out Position3D[] vertices, out int[] indices,
        out Meter distToEdge, out Distance objWidth, out Distance objHeight)
    {
        // The default reports no dynamic UCS plane, with empty vertex and index arrays and zero
        // distances and sizes.
        plane = default;
        vertices = [];
        indices = [];
        distToEdge = Meter.Zero;
        objWidth = Distance.Zero;
        objHeight = Distance.Zero;

        return false;
    }

    private static IEnumerable<InstanceGrip> GetServerSideGrips(TData data)
    {
        // Groups whose cache entry yields no data are skipped. Each position in the other groups
        // becomes one server-side grip whose index is its place in the group; for example, a group
        // with three positions yields indices 0, 1 and 2 under that group's Id.
        foreach (var gripGroupCacheEntry in data.Grips)
        {
            if (!gripGroupCacheEntry.TryGetData(out var groupData))
                continue;

            for (var i = 0; i < groupData.GripPositions.Count; ++i)
            {
                yield return new InstanceGrip(gripGroupCacheEntry.Id, i, groupData.GripPositions[i], GripMode.ServerSideGrip);
            }
        }
    }

    private static ConstantList<InstanceGrip> GetGrips(ICustomGripData[] customGripDatas)
    {
        // The builder is sized to the input length and gets one grip per element in input order;
        // an empty array gives an empty list.
        var result = ConstantList.CreateBuilder<InstanceGrip>(customGripDatas.Length);

        foreach (var customGripData in customGripDatas)
        {
            result.Add(customGripData.Grip);
        }

        return result.MoveToConstant();
    }

    protected IEnumerable<InstanceGrip> GetServerSideGrips(TData data, TransformationMatrix transformation)
    {
        Guard.ThrowIf.Argument.IsNull(data);
        Guard.ThrowIf.Argument.IsNull(transformation);

        // Lazy: TryGetData is called on each group, and each grip transformed, only when the
        // result is enumerated, not when this method returns.
        return GetServerSideGrips(data)
            .Select(g => g.Transform(transformation));
    }

    public virtual DrawableAttributes SubSetAttributes()
    {
        // By default the entity reports that it has data to save.
        return DrawableAttributes.HasSaveData;
    }

    private void SynchronizeDataCacheSlice()
    {
        // Replaces the snapshot with whatever GetData returns at the moment of the call.
        _dataCacheSlice = _dataCache.GetData();
    }
}
