/*
 * Draws a room as a prism and serves its bounds, grips, snap points and nearest planes from the
 * same cached geometry. InvalidateGraphicPartsInner turns the room's reference points and height
 * into a closed bottom outline, a top outline and a floor/ceiling/walls mesh, and stores them as
 * one RoomDrawState. Every other method reads that cached state. When the outline cannot be closed
 * the state is null: nothing is drawn, the bounding box is None and no plane is found. Grip
 * dragging draws a shifted copy built from the cached state without replacing it.
 */
namespace Eldeza.CadViewDocuments;

using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using Eldeza.CadViewEntities;
using Eldeza.EventBroker;
using Eldeza.Geometry.Room;
using Eldeza.Mesh;
using Eldeza.ModelsRepository.BasicData;
using Eldeza.ModelsRepository.DataCache;
using Eldeza.ModelsRepository.DataCache.ProductViews;
using Eldeza.Notification;
using Prisarix.Collections.WriteProtected.ReadOnly.List;
using Prisarix.Common;
using Prisarix.Common.InternationalSystemOfUnits;
using Prisarix.Common.Logging;
using Prisarix.Common.ValueObjects.Common;
using Prisarix.CadInterop.Objects.Primitives;
using IGiWorldDraw = Eldeza.CadViewEntities.IGiWorldDraw;

public sealed class RoomViewRepresentation : SpaceFamilyViewRepresentationWithDefaultGrips<IRoom>
{
    /// <summary>
    /// The colour takes only the RGB channels of RoomGeometry.DefaultColor; its alpha is applied
    /// separately as RoomTransparency.
    /// </summary>
    private static readonly Color RoomColor = new(
        RoomGeometry.DefaultColor.Red,
        RoomGeometry.DefaultColor.Green,
        RoomGeometry.DefaultColor.Blue,
        ColorMode.ByColor);

    private static readonly Transparency RoomTransparency = new(RoomGeometry.DefaultColor.Alpha);

    /// <summary>
    /// The state is replaced as a whole reference, never changed in place. Readers copy it into a
    /// local through a pattern, so every field they use comes from the same record.
    /// </summary>
    private volatile RoomDrawState? _state;

    internal RoomViewRepresentation(
        IConcurrentEventPublisher eventPublisher,
        IDataCacheEntry<IDrawableFamilyDataDefinedByFacade<IRoom>> familyDataCache,
        IDataCacheEntry<ISpaceDwgViewData> dwgViewData)
        : base(eventPublisher, familyDataCache, dwgViewData)
    {
        // These checks run only after the base constructor has already received the arguments.
        Guard.ThrowIf.Argument.IsNull(dwgViewData);
        Guard.ThrowIf.Argument.IsNull(eventPublisher);
        Guard.ThrowIf.Argument.IsNull(familyDataCache);
    }

    protected override void InvalidateGraphicPartsInner(GraphicController graphicController, IRoom room)
    {
        Guard.ThrowIf.Argument.IsNull(room);

        // If the reference points cannot form a closed outline, the old state is cleared so that
        // stale geometry is not drawn.
        if (!RoomGeometry.TryClosePolyline(room.ReferencePoints.ToReadOnly(), out var closedPolyline))
        {
            _state = null;
            return;
        }

        var height = room.Height;
        // DrawRoom pairs bottom and top points by index, so the top outline must keep the bottom
        // outline's point order and have at least as many points.
        var roomTopPoints = new ClosedOrEmptyPolyline(RoomGeometry.ToTopPoints(closedPolyline.Points, height));
        var roomBody = RoomGeometry.ToMesh(closedPolyline.AsClosed(), height);

        // All four values are published together in a single assignment.
        _state = new RoomDrawState(closedPolyline, roomTopPoints, roomBody, height);
    }

    protected override bool WorldDrawImpl(
        IGiWorldDraw worldDraw,
        EntityController entityController,
        EntityDrawContext drawContext,
        IRoom room)
    {
        Guard.ThrowIf.Argument.IsNull(worldDraw);

        // Hiding auxiliary graphics suppresses the whole room, yet the method still reports
        // success.
        if (ShouldHideRoomContour())
        {
            return true;
        }

        if (_state is { } state)
        {
            DrawRoom(worldDraw, state.BottomPoints.AsClosed(), state.TopPoints.AsClosed(), state.RoomBody);
        }

        return true;
    }

    private bool ShouldHideRoomContour()
    {
        return DwgViewDataEntry.GetHideAuxiliaryGraphics();
    }

    private static void DrawRoom(
        IGiWorldDraw worldDraw,
        ClosedPolyline bottomPoints,
        ClosedPolyline topPoints,
        RoomBody roomBody)
    {
        // Edges are drawn first with the current traits. The shells follow under the room colour
        // and transparency.
        var geometry = worldDraw.Geometry();

        // Draw bottom contour
        geometry.Polyline(bottomPoints.Points.AsReadOnly(), Vector3.ZAxis);

        // Draw top contour
        geometry.Polyline(topPoints.Points.AsReadOnly(), Vector3.ZAxis);

        // Draw vertical lines
        for (int i = 0; i < bottomPoints.Size; i++)
        {
            var from = bottomPoints[i];
            var to = topPoints[i];
            geometry.Line(from, to, Vector3.XAxis);
        }

        // Draw volume
        using var traitsCookie = worldDraw.SubEntityTraits().NewTraits();
        traitsCookie.SetColor(RoomColor);
        traitsCookie.SetTransparency(RoomTransparency);

        // Floor
        geometry.Shell(roomBody.Floor.Vertices, roomBody.Floor.Faces);

        // Ceiling
        geometry.Shell(roomBody.Ceiling.Vertices, roomBody.Ceiling.Faces);

        // Walls
        geometry.Shell(roomBody.Walls.Vertices, roomBody.Walls.Faces);
    }

    protected override bool WorldDrawImpl(
        IGiWorldDraw worldDraw,
        EntityController entityController,
        GripOffsetsProvider<DefaultCustomGripData> gripOffsetsProvider,
        EntityDrawContext drawContext,
        IRoom room)
    {
        Guard.ThrowIf.Argument.IsNull(worldDraw);

        // With no grip being dragged, this falls back to the ordinary draw path.
        if (gripOffsetsProvider.IsEmpty())
        {
            return WorldDraw(worldDraw, entityController, drawContext);
        }

        if (_state is not { } drawState)
        {
            return true;
        }

        // Only the first grip offset is applied. It is converted to model coordinates through the
        // world-to-model transform.
        var (instanceGrip, offset) = gripOffsetsProvider.First(worldDraw.Geometry().GetWorldToModelTransform());

        // The shifted outlines exist only for this preview. The mesh is rebuilt from the shifted
        // bottom and the stored height, and _state is left untouched.
        var (bottomPnts, topPnts) = RoomGeometry.ShiftPoint(
            drawState.BottomPoints.AsClosed(),
            drawState.TopPoints.AsClosed(),
            offset,
            instanceGrip.Index);

        var roomBody = RoomGeometry.ToMesh(bottomPnts, drawState.Height);

        DrawRoom(worldDraw, bottomPnts, topPnts, roomBody);

        return true;
    }

    /// <summary>
    /// Spans the outline's bottom and top points; a room whose outline could not be closed has no
    /// box.
    /// </summary>
    protected override BoundingBox3D GetBoundBoxImpl(IRoom room)
    {
        if (_state is not { } state)
        {
            return BoundingBox3D.None;
        }

        var builder = new BoundingBox3D.Builder();
        builder.AddPoints(state.BottomPoints.Points.AsEnumerable());
        builder.AddPoints(state.TopPoints.Points.AsEnumerable());
        return builder.Build();
    }

    /// <summary>
    /// Each server-side grip yields two grips: the bottom grip as given, and a top grip raised by
    /// the room height in meters. Top indices start after all bottom ones; with 4 grips indexed
    /// 0–3, the top grips get 4–7.
    /// </summary>
    protected override IEnumerable<DefaultCustomGripData> GetCustomGripPointsImpl(
        TransformationMatrixStruct transformation,
        IRoom room)
    {
        var serverSideGrips = GetServerSideGrips(DataCacheSlice!, transformation).ToList();

        for (int i = 0; i < serverSideGrips.Count; i++)
        {
            var serverSideGrip = serverSideGrips[i];

            // Bottom
            yield return new DefaultCustomGripData(serverSideGrip);

            // Top
            var heightLength = room.Height.Meter;
            var topStartingPoint = new Position3D(
                serverSideGrip.Location.X,
                serverSideGrip.Location.Y,
                serverSideGrip.Location.Z + heightLength);

            // Both grips keep the server grip's Id and Mode; only the index and Z differ.
            yield return new DefaultCustomGripData(new InstanceGrip(serverSideGrip.Id, serverSideGrips.Count + serverSideGrip.Index, topStartingPoint, serverSideGrip.Mode));
        }
    }

    protected override Position3D[] SubGetOsnapPointsImpl(
        EntityController entityController,
        OsnapMode osnapMode,
        GsMarker gsSelectionMark,
        Position3D pickPoint,
        Position3D lastPoint,
        TransformationMatrix viewXform,
        IRoom room)
    {
        Guard.ThrowIf.Argument.IsNull(room);

        var dataCacheSlice = DataCacheSlice;

        // Snaps from the vertices
        if (osnapMode == OsnapMode.End && dataCacheSlice is not null)
        {
            var height = room.Height;
            var serverSideGrips = GetServerSideGrips(dataCacheSlice, Transformation).ToList();
            // The layout is: first n bottom points, then n top points. With 3 grips the array
            // holds 6 points, and the top of grip 0 sits at index 3.
            var osnapPoints = new Position3D[serverSideGrips.Count * 2];

            for (int index = 0; index < serverSideGrips.Count; index++)
            {
                var serverSideGrip = serverSideGrips[index];
                osnapPoints[index] = serverSideGrip.Location;
                osnapPoints[index + serverSideGrips.Count] = new Position3D(
                    serverSideGrip.Location.X,
                    serverSideGrip.Location.Y,
                    serverSideGrip.Location.Z + height.Meter);
            }

            return osnapPoints;
        }

        return [];
    }

    protected override bool GetDynamicUCSPEImpl(
        Plane3D viewPlane,
        [MaybeNullWhen(false)] out Plane3D plane,
        out Position3D[] vertices,
        out int[] indices,
        out Meter distToEdge,
        out Distance objWidth,
        out Distance objHeight)
    {
        Guard.ThrowIf.Argument.IsNull(viewPlane);

        // Outputs start empty. distToEdge starts at Meter.MaxValue, so any distance a search finds
        // is smaller.
        plane = default;
        vertices = [];
        indices = [];
        distToEdge = Meter.MaxValue;
        objWidth = Distance.Zero;
        objHeight = Distance.Zero;

        var result = false;

        if (_state is not { } state)
        {
            return result;
        }

        // The meshes are searched in order: ceiling, floor, walls. The plane, vertices, indices
        // and distance are passed by ref through all three calls.
        var meshes = new[]
        {
            state.RoomBody.Ceiling,
            state.RoomBody.Floor,
            state.RoomBody.Walls,
        };

        foreach (var mesh in meshes)
        {
            // The call is placed before `|| result` so it runs for every mesh. Written the other
            // way, short-circuiting would skip the remaining meshes once one had matched.
            result = DynamicUCSPEHelper.FindNearestPlane(mesh.Vertices, mesh.Faces, viewPlane, ref plane, ref vertices, ref indices, ref distToEdge) || result;
        }

        return result;
    }

    /// <summary>
    /// The cached geometry from the last invalidation. The height is kept so that grip previews can
    /// rebuild the mesh.
    /// </summary>
    private sealed record RoomDrawState(
        ClosedOrEmptyPolyline BottomPoints,
        ClosedOrEmptyPolyline TopPoints,
        RoomBody RoomBody,
        Length Height);
}
