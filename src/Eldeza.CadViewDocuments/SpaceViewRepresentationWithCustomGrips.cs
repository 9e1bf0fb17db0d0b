/*
 * Narrows the base representation to one custom grip type. Subclasses draw through WorldDraw and
 * ViewportDraw with a grip offsets provider selected for TCustomGripData, and they supply typed
 * grip points that are handed out as the general interface. GetGrips builds a grip pack for
 * subclasses: from TryGetGrips when it supplies one, otherwise from the transformation origin and
 * the bounding box corners.
 */
using System.Diagnostics.CodeAnalysis;
using Eldeza.CadViewEntities;
using Eldeza.CadViewEntities.DrawReplacement;
using Eldeza.ModelsRepository.BasicData;
using Eldeza.ModelsRepository.DataCache;
using Eldeza.ModelsRepository.DataCache.ProductViews;
using Eldeza.EventBroker;
using Prisarix.Collections.WriteProtected.Constant.List;
using Prisarix.Common.ValueObjects.Common;

namespace Eldeza.CadViewDocuments;

public abstract class SpaceViewRepresentationWithCustomGrips<TData, TCustomGripData> : SpaceViewRepresentationBase<TData>
    where TData : class, IDrawableObjectData
    where TCustomGripData : ICustomGripData

{
    protected abstract IEnumerable<TCustomGripData> GetCustomGripPoints(EntityController entityController, in TransformationMatrixStruct ownerTransformation);

    protected abstract bool WorldDraw(IGiWorldDraw worldDraw, EntityController entityController,
        GripOffsetsProvider<TCustomGripData> gripOffsetsProvider, EntityDrawContext drawContext);

    protected SpaceViewRepresentationWithCustomGrips(IConcurrentEventPublisher eventPublisher, IDataCacheEntry<TData> dataCache,
        IDataCacheEntry<ISpaceDwgViewData> dwgViewData)
        : base(eventPublisher, dataCache, dwgViewData)
    {
        Guard.ThrowIf.Argument.IsNull(eventPublisher);
        Guard.ThrowIf.Argument.IsNull(dataCache);
        Guard.ThrowIf.Argument.IsNull(dwgViewData);
    }

    public override IEnumerable<ICustomGripData> SubGetCustomGripPoints(EntityController entityController, TransformationMatrix? ownerTransformation)
    {
        Guard.ThrowIf.Argument.IsNull(ownerTransformation);

        // When ShouldCullByCustomFilter holds, no grip points are offered at all.
        if (ShouldCullByCustomFilter())
            return [];

        // The cast only widens each typed grip to ICustomGripData, and enumeration stays lazy.
        return GetCustomGripPoints(entityController, ownerTransformation).Cast<ICustomGripData>();
    }

    protected ViewRepresentationGripPack GetGrips()
    {
        // TryGetGrips is consulted only when a data snapshot exists; otherwise, or when it
        // declines, the generic grips below are built.
        if (DataCacheSlice != null)
        {
            if (TryGetGrips(out var grips))
                return grips;
        }

        var instanceId = Id.AsUntyped();

        var boundBox = GetBoundBox();

        // An empty box leaves a single translation grip at the transformation origin.
        if (boundBox.IsNone())
        {
            return new ViewRepresentationGripPack(ConstantList.Create(
                    new InstanceGrip(instanceId, 0, Transformation.Translation, GripMode.Translation)
                ));
        }

        // After the origin grip come the eight box corners: the four at max Z, then the four at
        // min Z. For min (0,0,0) and max (2,3,4) these are (2,3,4), (2,0,4), (0,0,4), (0,3,4),
        // then (0,0,0), (0,3,0), (2,3,0), (2,0,0), nine grips in all, each with index 0 and
        // translation mode.
        var max = boundBox.Max;
        var min = boundBox.Min;

        return new ViewRepresentationGripPack(ConstantList.Create(
                new InstanceGrip(instanceId, 0, Transformation.Translation, GripMode.Translation),

                new InstanceGrip(instanceId, 0, max, GripMode.Translation),
                new InstanceGrip(instanceId, 0, new Position3D(max.X, min.Y, max.Z), GripMode.Translation),
                new InstanceGrip(instanceId, 0, new Position3D(min.X, min.Y, max.Z), GripMode.Translation),
                new InstanceGrip(instanceId, 0, new Position3D(min.X, max.Y, max.Z), GripMode.Translation),

                new InstanceGrip(instanceId, 0, min, GripMode.Translation),
                new InstanceGrip(instanceId, 0, new Position3D(min.X, max.Y, min.Z), GripMode.Translation),
                new InstanceGrip(instanceId, 0, new Position3D(max.X, max.Y, min.Z), GripMode.Translation),
                new InstanceGrip(instanceId, 0, new Position3D(max.X, min.Y, min.Z), GripMode.Translation)
            ));
    }

    protected virtual bool TryGetGrips([NotNullWhen(true)]out ViewRepresentationGripPack? grips)
    {
        grips = null;
        return false;
    }

    /// <summary>
    /// Sealed, so every world draw reaches WorldDraw only after the base culling and wrapping, with
    /// the offsets provider narrowed to TCustomGripData.
    /// </summary>
    protected sealed override bool DrawViewRepresentationInner(IGiWorldDraw worldDraw, EntityController entityController,
        GripOffsetsProvider<ICustomGripData> customGripOffsetsProvider, EntityDrawContext drawContext)
    {
        Guard.ThrowIf.Argument.IsNull(worldDraw);

        var selectedCustomGripOffsetsProvider = customGripOffsetsProvider.Select<TCustomGripData>();
        return WorldDraw(worldDraw, entityController, selectedCustomGripOffsetsProvider, drawContext);
    }

    /// <summary>
    /// No extra setup runs before the base stores the draw wrappers.
    /// </summary>
    protected override void SetUpDrawInner(IProductInstanceDrawReplacement<IGiWorldDraw> worldDrawReplacement,
        IProductInstanceDrawReplacement<IGiViewportDraw> viewportDrawReplacement)
    {
    }

    protected sealed override void DrawViewRepresentationInner(IGiViewportDraw viewportDraw, EntityController entityController,
        GripOffsetsProvider<ICustomGripData> customGripOffsetsProvider, EntityDrawContext drawContext)
    {
        Guard.ThrowIf.Argument.IsNull(viewportDraw);

        var selectedCustomGripOffsetsProvider = customGripOffsetsProvider.Select<TCustomGripData>();
        ViewportDraw(viewportDraw, entityController, selectedCustomGripOffsetsProvider, drawContext);
    }

    /// <summary>
    /// Draws nothing by default; only subclasses that override it add viewport geometry.
    /// </summary>
    protected virtual void ViewportDraw(IGiViewportDraw viewportDraw, EntityController entityController,
        GripOffsetsProvider<TCustomGripData> gripOffsetsProvider, EntityDrawContext drawContext)
    {
    }
}
