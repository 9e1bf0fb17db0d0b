/*
 * Turns a static graphic's mesh into a cached draw state and draws it. InvalidateGraphicPartsInner
 * cuts the mesh into detail levels, bounds the cut and publishes one immutable state record in a
 * volatile field. The draw, detail-level, bounding box and dynamic UCS methods each read that
 * field once and work only from that snapshot. A null state means nothing is drawn, no detail
 * levels are reported, the box is None and no plane is found.
 */
using Eldeza.CadViewEntities;
using Eldeza.CadViewEntities.DrawReplacement;
using Eldeza.CommonValueObjects;
using Eldeza.EventBroker;
using Eldeza.ModelsRepository.BasicData;
using Eldeza.ModelsRepository.DataCache;
using Eldeza.ModelsRepository.DataCache.ProductViews;
using Prisarix.Common.InternationalSystemOfUnits;
using Prisarix.Common.ValueObjects.Common;
using System.Diagnostics.CodeAnalysis;

using MeshCuttingParameters = Eldeza.Mesh.MeshCuttingParameters;
using GraphicDetailLevels = Eldeza.CadViewEntities.GraphicDetailLevels;
using MeshDetailLevelsStoring = Eldeza.CadViewEntities.MeshDetailLevelsStoring;

namespace Eldeza.CadViewDocuments;

/// <summary>
/// A static graphic has no transformation of its own: it lies in its product instance's frame, which the instance's
/// representation pushes, so the mesh is drawn and bounded with the representation's own (identity) transformation.
/// </summary>
internal abstract class VolumeMeshViewRepresentationBase<TStaticGraphicFamily> : SpaceFamilyViewRepresentationWithDefaultGrips<TStaticGraphicFamily> where TStaticGraphicFamily : class, IStaticGraphicBase
{
    /// <summary>
    /// Replaced as a whole and only assigned during invalidation, so a reader that copies it into a
    /// local sees colour, transformation, levels and box from one invalidation even if a new state
    /// is published meanwhile.
    /// </summary>
    private volatile VolumeMeshDrawState? _state;

    /// <summary>
    /// Supplies the uncut mesh that the cutting parameters and detail levels are applied to.
    /// </summary>
    protected abstract Eldeza.Mesh.Mesh GetMesh(TStaticGraphicFamily graphic);

    internal VolumeMeshViewRepresentationBase(IConcurrentEventPublisher eventPublisher,
        IDataCacheEntry<IDrawableFamilyDataDefinedByFacade<TStaticGraphicFamily>> meshDataModel,
        IDataCacheEntry<ISpaceDwgViewData> dwgViewData)
        : base(eventPublisher, meshDataModel, dwgViewData)
    {
        // These checks run after the base constructor has already received the same arguments.
        Guard.ThrowIf.Argument.IsNull(eventPublisher);
        Guard.ThrowIf.Argument.IsNull(meshDataModel);
        Guard.ThrowIf.Argument.IsNull(dwgViewData);
    }

    protected override void InvalidateGraphicPartsInner(GraphicController graphicController, TStaticGraphicFamily graphic)
    {
        Guard.ThrowIf.Argument.IsNull(graphic);

        MeshCuttingParameters meshCuttingParameters = graphic.GetMeshCuttingParameters();
        Eldeza.Mesh.Mesh mesh = GetMesh(graphic);

        // The cut result holds head and tail meshes per precision range; both halves are bounded
        // and drawn together.
        MeshDetailLevelsStoring.SetOfCutDetailLevels detailLevels = graphicController.DetailLevelsProvider.EvaluateDetailLevels(mesh, meshCuttingParameters);

        BoundingBox3D meshCutBoundingBox = BoundingBox3D.None;
        // The box is the union of the MinRange level's head and tail boxes; without that range the
        // cut is bounded directly from the full mesh and its cutting parameters.
        if (detailLevels.TryGetMeshes(Eldeza.MeshDecimation.PrecisionRange.MinRange, out var minPrecisionMeshes))
        {
            var headMeshBbox = Eldeza.Mesh.MeshExtensions.BoundingBox(minPrecisionMeshes.HeadMesh);
            meshCutBoundingBox = meshCutBoundingBox.AddBoundingBox(headMeshBbox);
            // The same variable is reused for the tail mesh's box.
            headMeshBbox = Eldeza.Mesh.MeshExtensions.BoundingBox(minPrecisionMeshes.TailMesh);
            meshCutBoundingBox = meshCutBoundingBox.AddBoundingBox(headMeshBbox);
        }
        else
        {
            var bbox = Eldeza.Mesh.MeshExtensions.BoundingBoxForCutMesh(mesh, meshCuttingParameters);
            meshCutBoundingBox = meshCutBoundingBox.AddBoundingBox(bbox);
        }
        // An empty box clears the state, so every reader treats the graphic as having nothing to
        // draw or bound.
        if (meshCutBoundingBox.IsNone())
        {
            _state = null;
            return;
        }

        // The box is stored already transformed, while the detail level meshes stay in their own
        // frame and are drawn under the stored transformation.
        _state = new VolumeMeshDrawState(
            graphic.Color,
            Transformation,
            detailLevels,
            meshCutBoundingBox.TransformBy(Transformation));
    }

    public override bool HasGraphicDetailLevels => _state != null;

    public override void ConfigureGraphicDetailLevels(GraphicDetailLevels.GraphicDetailsInformationCollector collector)
    {
        var state = _state;
        if (state == null)
        {
            return;
        }

        // Registers this representation's id with its precision ranges and transformed box.
        collector.ConfigureGraphicDetailLevels(Id.AsUntyped(), state.DetailLevels.PrecisionRanges, state.BoundingBox);
    }

    protected override bool WorldDrawImpl(IGiWorldDraw worldDraw, EntityController entityController, EntityDrawContext drawContext, TStaticGraphicFamily graphic)
    {
        Guard.ThrowIf.Argument.IsNull(worldDraw);

        // Contexts that are not real objects draw nothing and return false; otherwise the current
        // state is drawn and true is returned even when the state is null.
        if (drawContext.IsNotRealObject())
        {
            return false;
        }

        DrawInternal(
            drawContext.Precision,
            worldDraw.Geometry(), worldDraw.SubEntityTraits());
        return true;
    }

    protected override void ViewportDrawImpl(IGiViewportDraw viewportDraw, EntityController entityController, EntityDrawContext drawContext)
    {
        Guard.ThrowIf.Argument.IsNull(viewportDraw);

        // Unlike world draw there is no real-object check here.
        DrawInternal(
            drawContext.Precision,
            viewportDraw.ViewportGeometry(), viewportDraw.SubEntityTraits());
    }

    protected override bool GetDynamicUCSPEImpl(Plane3D viewPlane,
        [MaybeNullWhen(false)] out Plane3D plane, [MaybeNullWhen(false)] out Position3D[] vertices, [MaybeNullWhen(false)] out int[] indices,
        out Meter distToEdge, out Distance objWidth, out Distance objHeight)
    {
        Guard.ThrowIf.Argument.IsNull(viewPlane);

        // Every out value is set before the state check so the false path still returns defined
        // values; the running edge distance starts at the largest meter value.
        plane = default;
        vertices = Array.Empty<Position3D>();
        indices = Array.Empty<int>();
        distToEdge = Meter.MaxValue;
        objWidth = Distance.Zero;
        objHeight = Distance.Zero;

        var state = _state;
        if (state == null || !state.DetailLevels.TryGetMeshes(Eldeza.MeshDecimation.PrecisionRange.MinRange, out var minPrecisionMeshes))
        {
            return false;
        }

        // Both searches update the same ref outputs, so the tail search starts from whatever the
        // head search left; the result is true if either search reported a plane.
        var findPlaneHeadInfo = FindNearestPlaneForMesh(minPrecisionMeshes.HeadMesh, state.Transformation, viewPlane, ref plane, ref vertices, ref indices, ref distToEdge);
        var findPlaneTailInfo = FindNearestPlaneForMesh(minPrecisionMeshes.TailMesh, state.Transformation, viewPlane, ref plane, ref vertices, ref indices, ref distToEdge);
        return findPlaneHeadInfo | findPlaneTailInfo;
    }

    private static bool FindNearestPlaneForMesh(Eldeza.Mesh.Mesh mesh, TransformationMatrixStruct transformation, Plane3D viewPlane,
        ref Plane3D plane, ref Position3D[] vertices, ref int[] indices, ref Meter distToEdge)
    {
        // Vertices are read through the state's transformation, and the wrapper is disposed once
        // the search returns.
        using var transformedVertices = new Eldeza.MeshGeometry.CollectionWrappers.TransformedPositionsCollection(mesh.Vertices, transformation);
        return DynamicUCSPEHelper.FindNearestPlane(transformedVertices, mesh.Faces, viewPlane, ref plane, ref vertices, ref indices, ref distToEdge);
    }

    protected override BoundingBox3D GetBoundBoxImpl(TStaticGraphicFamily graphic)
    {
        return _state?.BoundingBox ?? BoundingBox3D.None;
    }

    private sealed record VolumeMeshDrawState(Color Color, TransformationMatrixStruct Transformation, MeshDetailLevelsStoring.SetOfCutDetailLevels DetailLevels, BoundingBox3D BoundingBox);

    private void DrawInternal(Eldeza.MeshDecimation.PrecisionRange precision, IGiGeometry geometry, IGiSubEntityTraits subEntityTraits)
    {
        var state = _state;
        if (state == null)
        {
            return;
        }

        // Colour and transparency come from the graphic colour and go on a fresh traits scope that
        // is disposed when the method ends.
        var (graphicColor, graphicTransparency) = state.Color.ToCadColor();
        using var subentityTraits = subEntityTraits.NewTraits();
        subentityTraits.SetColor(graphicColor);
        subentityTraits.SetTransparency(graphicTransparency);

        // If the requested precision has no meshes, the stored box is drawn instead, outside the
        // pushed model transform because it is already transformed.
        if (state.DetailLevels.TryGetMeshes(precision, out var meshes))
        {
            using var pushModelTransformationCookie = geometry.UsingModelTransform(state.Transformation);
            geometry.Shell(meshes.HeadMesh.Vertices, meshes.HeadMesh.Faces);
            geometry.Shell(meshes.TailMesh.Vertices, meshes.TailMesh.Faces);
        }
        else
        {
            geometry.DrawBoundingBox(state.BoundingBox);
        }
    }
}
