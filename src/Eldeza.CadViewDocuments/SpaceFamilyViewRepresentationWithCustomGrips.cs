/*
 * Provides shared behaviour for a family shown in a space view with custom grips. It keeps a
 * snapshot of the family data together with its bounding box. Depending on whether that snapshot
 * exists, drawing, OSNAP, grips and dynamic UCS go either to derived-class hooks or to base
 * behaviour. The snapshot is rebuilt in InvalidateGraphicPartsImpl, so graphic invalidation must
 * run before these calls can give family-specific results; until then, or once family data is
 * gone, the fallbacks apply. Erasing publishes a family erase event unless the family comes from a
 * template.
 */
using Eldeza.CadViewEntities;
using Eldeza.CommonValueObjects;
using Eldeza.EventBroker;
using Eldeza.ModelsRepository.BasicData;
using Eldeza.ModelsRepository.DataCache;
using Eldeza.ModelsRepository.DataCache.ProductViews;
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.ParametricModeling.DataDefinition;
using Prisarix.CadInterop.Objects.Primitives;
using Prisarix.Common.InternationalSystemOfUnits;
using Prisarix.Common.ValueObjects.Common;
using System.Diagnostics.CodeAnalysis;
using IGiViewportDraw = Eldeza.CadViewEntities.IGiViewportDraw;
using IGiWorldDraw = Eldeza.CadViewEntities.IGiWorldDraw;

namespace Eldeza.CadViewDocuments;

public abstract class SpaceFamilyViewRepresentationWithCustomGrips<TDrawableFacade, TCustomGripData>
    : SpaceViewRepresentationWithCustomGrips<IDrawableFamilyDataDefinedByFacade<TDrawableFacade>, TCustomGripData>,
        ISpaceFamilyViewRepresentation
    where TDrawableFacade : class, IDrawable
    where TCustomGripData : ICustomGripData
{
    /// <summary>
    /// This field is kept for PreErase; the same publisher is also passed to the base constructor.
    /// </summary>
    private readonly IConcurrentEventPublisher _eventPublisher;

    /// <summary>
    /// The snapshot is null until graphic parts are invalidated while family data is present, and
    /// it is reset to null when the data is gone. It is volatile because it is always replaced as a
    /// whole record. Readers that use it more than once copy it into a local first, so they work on
    /// one snapshot.
    /// </summary>
    private volatile FamilyDrawState? _drawState;

    protected SpaceFamilyViewRepresentationWithCustomGrips(
        IConcurrentEventPublisher eventPublisher,
        IDataCacheEntry<IDrawableFamilyDataDefinedByFacade<TDrawableFacade>> dataCache,
        IDataCacheEntry<ISpaceDwgViewData> dwgViewData)
        : base(eventPublisher, dataCache, dwgViewData)
    {
        Guard.ThrowIf.Argument.IsNull(eventPublisher, nameof(eventPublisher));
        Guard.ThrowIf.Argument.IsNull(dataCache, nameof(dataCache));
        Guard.ThrowIf.Argument.IsNull(dwgViewData, nameof(dwgViewData));
        _eventPublisher = eventPublisher;
        // The id is built from the data cache id as a family id, which lets PreErase read a family
        // id back from it.
        Id = ProductInstanceOrFamilyId.CreateAsFamilyId(dataCache.Id);
    }

    public override ProductInstanceOrFamilyId Id { get; }

    public sealed override BoundingBox3D GetBoundBox()
    {
        // Without a snapshot this returns BoundingBox3D.None instead of computing a box, so the
        // result reflects the last graphic invalidation.
        return _drawState?.BoundingBox ?? BoundingBox3D.None;
    }

    public Type GetFamilyType()
    {
        return typeof(TDrawableFacade);
    }

    protected sealed override void InvalidateGraphicPartsImpl(GraphicController graphicController)
    {
        // Family data is read once and passed both to the derived hook and to the snapshot, so the
        // stored data and its bounding box describe the same data.
        if (GetFamilyData() is { } familyData)
        {
            // The hook runs before the snapshot is replaced, so while it executes _drawState still
            // holds the previous snapshot or null.
            InvalidateGraphicPartsInner(graphicController, familyData);
            _drawState = new FamilyDrawState(familyData, GetBoundBoxImpl(familyData));
        }
        else
        {
            // Clearing the snapshot switches every drawing, OSNAP, grip and UCS method back to its
            // fallback path.
            _drawState = null;
        }
    }

    protected virtual void InvalidateGraphicPartsInner(GraphicController graphicController, TDrawableFacade familyData)
    {
    }

    protected sealed override void InvalidateCadPartsImpl(CadController cadController)
    {
        // CAD parts are refreshed only when family data exists; unlike the graphic path, this does
        // not touch _drawState.
        if (GetFamilyData() is not null)
        {
            InvalidateCadPartsInner(cadController);
        }
    }

    protected virtual void InvalidateCadPartsInner(CadController cadController)
    {
    }

    /// <summary>Get OSNAP points.</summary>
    /// <param name="entityController">Entity controller.</param>
    /// <param name="osnapMode">OSNAP mode to apply.</param>
    /// <param name="gsSelectionMark">GS selection mark.</param>
    /// <param name="pickPoint">Point used for selection pick.</param>
    /// <param name="lastPoint">Last selection point.</param>
    /// <param name="worldToDisplayTransformation">World-to-display transformation matrix.</param>
    /// <returns>Array of OSNAP points.</returns>
    public sealed override Position3D[] SubGetOsnapPoints(
        EntityController entityController,
        OsnapMode osnapMode,
        GsMarker gsSelectionMark,
        Position3D pickPoint,
        Position3D lastPoint,
        in TransformationMatrixStruct worldToDisplayTransformation)
    {
        // The snapshot is copied to a local, so the null check and the FamilyData read use one
        // snapshot even if invalidation replaces it in between.
        var drawState = _drawState;
        if (drawState is null)
        {
            return base.SubGetOsnapPoints(entityController,
                osnapMode,
                gsSelectionMark,
                pickPoint,
                lastPoint,
                worldToDisplayTransformation);
        }

        // The struct is passed here to a TransformationMatrix parameter, and the default hook
        // casts it back to a struct for the base call.
        return SubGetOsnapPointsImpl(entityController,
            osnapMode,
            gsSelectionMark,
            pickPoint,
            lastPoint,
            worldToDisplayTransformation,
            drawState.FamilyData);
    }

    public sealed override void PreErase(bool erasing)
    {
        // The id is read before the flag check, but nothing is published when erasing is false,
        // which is the un-erase case.
        var currentFamilyId = Id.GetFamilyId();
        if (!erasing)
        {
            return;
        }

        // Families created from a template publish no erase event.
        if (FamilyByTemplateIdProvider.IsFamilyByTemplate(currentFamilyId))
        {
            return;
        }

        // The event is published under the base EraseEventArgs type, with the family-specific args
        // as its payload.
        _eventPublisher.Publish(typeof(Editor.Basic.Events.Erasing.EraseEventArgs),
            new Editor.Basic.Events.Erasing.EraseFamilyEventArgs(currentFamilyId));
    }

    protected virtual Position3D[] SubGetOsnapPointsImpl(
        EntityController entityController,
        OsnapMode osnapMode,
        GsMarker gsSelectionMark,
        Position3D pickPoint,
        Position3D lastPoint,
        TransformationMatrix viewXform,
        TDrawableFacade familyData)
    {
        // The default hook ignores familyData and returns the base class's OSNAP points.
        Guard.ThrowIf.Argument.IsNull(viewXform, nameof(viewXform));
        return base.SubGetOsnapPoints(entityController,
            osnapMode,
            gsSelectionMark,
            pickPoint,
            lastPoint,
            (TransformationMatrixStruct)viewXform);
    }

    protected sealed override void ViewportDraw(
        IGiViewportDraw viewportDraw,
        EntityController entityController,
        EntityDrawContext drawContext)
    {
        Guard.ThrowIf.Argument.IsNull(viewportDraw, nameof(viewportDraw));
        // Without a snapshot the base viewport drawing runs; ViewportDrawImpl is reached only
        // after family data has been captured.
        if (_drawState is null)
        {
            base.ViewportDraw(viewportDraw, entityController, drawContext);
            return;
        }

        ViewportDrawImpl(viewportDraw, entityController, drawContext);
    }

    protected virtual void ViewportDrawImpl(
        IGiViewportDraw viewportDraw,
        EntityController entityController,
        EntityDrawContext drawContext)
    {
        Guard.ThrowIf.Argument.IsNull(viewportDraw, nameof(viewportDraw));
        base.ViewportDraw(viewportDraw, entityController, drawContext);
    }

    protected sealed override bool TryGetGrips([MaybeNullWhen(false)] out ViewRepresentationGripPack grips)
    {
        // No grips are offered until a snapshot exists. The default TryGetGripsImpl also returns
        // false, so a derived class has to override it to supply grips.
        if (_drawState is null)
        {
            grips = null;
            return false;
        }

        return TryGetGripsImpl(out grips);
    }

    protected virtual bool TryGetGripsImpl([MaybeNullWhen(false)] out ViewRepresentationGripPack grips)
    {
        grips = null;
        return false;
    }

    protected sealed override IEnumerable<TCustomGripData> GetCustomGripPoints(EntityController entityController,
        in TransformationMatrixStruct ownerTransformation)
    {
        var drawState = _drawState;
        if (drawState is null)
        {
            // An empty array is returned rather than null, so callers can enumerate the result
            // without a check.
            return Array.Empty<TCustomGripData>();
        }

        return GetCustomGripPointsImpl(ownerTransformation, drawState.FamilyData);
    }

    protected sealed override bool GetDynamicUCSPE(
        Plane3D viewPlane,
        [MaybeNullWhen(false)] out Plane3D plane,
        out Position3D[] vertices,
        out int[] indices,
        out Meter distToEdge,
        out Distance objWidth,
        out Distance objHeight)
    {
        Guard.ThrowIf.Argument.IsNull(viewPlane, nameof(viewPlane));
        // The base dynamic UCS result is used when no family data has been captured.
        if (_drawState is null)
        {
            return base.GetDynamicUCSPE(viewPlane,
                out plane,
                out vertices,
                out indices,
                out distToEdge,
                out objWidth,
                out objHeight);
        }

        return GetDynamicUCSPEImpl(viewPlane,
            out plane,
            out vertices,
            out indices,
            out distToEdge,
            out objWidth,
            out objHeight);
    }

    protected virtual bool GetDynamicUCSPEImpl(
        Plane3D viewPlane,
        [MaybeNullWhen(false)] out Plane3D plane,
        out Position3D[] vertices,
        out int[] indices,
        out Meter distToEdge,
        out Distance objWidth,
        out Distance objHeight)
    {
        // The default hook only forwards to base, so having a snapshot changes nothing here unless
        // a derived class overrides this.
        Guard.ThrowIf.Argument.IsNull(viewPlane, nameof(viewPlane));
        return base.GetDynamicUCSPE(viewPlane,
            out plane,
            out vertices,
            out indices,
            out distToEdge,
            out objWidth,
            out objHeight);
    }

    protected sealed override bool WorldDraw(
        IGiWorldDraw worldDraw,
        EntityController entityController,
        GripOffsetsProvider<TCustomGripData> gripOffsetsProvider,
        EntityDrawContext drawContext)
    {
        Guard.ThrowIf.Argument.IsNull(worldDraw, nameof(worldDraw));
        var drawState = _drawState;
        // Returns true without drawing when there is no snapshot; WorldDrawImpl is called only
        // with the captured family data.
        if (drawState is null)
        {
            return true;
        }

        return WorldDrawImpl(worldDraw, entityController, gripOffsetsProvider, drawContext, drawState.FamilyData);
    }

    /// <summary>
    /// This overload is for callers without grip offsets. It follows the same snapshot rule and
    /// dispatches to the matching abstract WorldDrawImpl.
    /// </summary>
    protected bool WorldDraw(
        IGiWorldDraw worldDraw,
        EntityController entityController,
        EntityDrawContext drawContext)
    {
        Guard.ThrowIf.Argument.IsNull(worldDraw, nameof(worldDraw));
        var drawState = _drawState;
        if (drawState is null)
        {
            return true;
        }

        return WorldDrawImpl(worldDraw, entityController, drawContext, drawState.FamilyData);
    }

    /// <summary>
    /// This is called only during graphic invalidation; its result is stored in the snapshot and
    /// returned by GetBoundBox.
    /// </summary>
    protected abstract BoundingBox3D GetBoundBoxImpl(TDrawableFacade familyData);

    /// <summary>
    /// Receives the owner transformation and the family data taken from the snapshot.
    /// </summary>
    protected abstract IEnumerable<TCustomGripData> GetCustomGripPointsImpl(TransformationMatrixStruct transformation,
        TDrawableFacade familyData);

    protected abstract bool WorldDrawImpl(IGiWorldDraw worldDraw, EntityController entityController,
        GripOffsetsProvider<TCustomGripData> gripOffsetsProvider, EntityDrawContext drawContext,
        TDrawableFacade familyData);

    protected abstract bool WorldDrawImpl(IGiWorldDraw worldDraw, EntityController entityController,
        EntityDrawContext drawContext, TDrawableFacade familyData);

    protected sealed override void ViewportDraw(
        IGiViewportDraw viewportDraw,
        EntityController entityController,
        GripOffsetsProvider<TCustomGripData> gripOffsetsProvider,
        EntityDrawContext drawContext)
    {
        Guard.ThrowIf.Argument.IsNull(viewportDraw, nameof(viewportDraw));
        // Unlike the overload without grip offsets, this one draws nothing at all when there is no
        // snapshot, rather than falling back to base.
        if (_drawState is null)
        {
            return;
        }

        ViewportDrawImpl(viewportDraw, entityController, gripOffsetsProvider, drawContext);
    }

    protected virtual void ViewportDrawImpl(
        IGiViewportDraw viewportDraw,
        EntityController entityController,
        GripOffsetsProvider<TCustomGripData> gripOffsetsProvider,
        EntityDrawContext drawContext)
    {
    }

    /// <summary>
    /// Returns null when the data slice, its family cache or the cached data is missing. The
    /// invalidation methods use that null as the signal to clear the snapshot or to skip work.
    /// </summary>
    protected virtual TDrawableFacade? GetFamilyData()
        => DataCacheSlice?.FamilyCache?.GetData();

    /// <summary>
    /// Pairs the family data with the bounding box computed from it, so both are swapped in a
    /// single assignment.
    /// </summary>
    private sealed record FamilyDrawState(TDrawableFacade FamilyData, BoundingBox3D BoundingBox);
}
