using System;
using System.Collections.Generic;
using Eldeza.CadViewEntities;
using Eldeza.ModelsRepository.BasicData;
using Eldeza.ModelsRepository.BasicData.Grips;
using Eldeza.ModelsRepository.BasicData.Leaders.Enums;
using Eldeza.ModelsRepository.DataCache;
using Eldeza.ModelsRepository.DataCache.ProductViews;
using Prisarix.Collections.WriteProtected.ReadOnly.List;
using Prisarix.Common.InternationalSystemOfUnits;
using Prisarix.Common.ValueObjects.Common;
using Math = System.Math;
using IGiGeometry = Eldeza.CadViewEntities.IGiGeometry;
using IGiWorldDraw = Eldeza.CadViewEntities.IGiWorldDraw;

namespace Eldeza.CadViewDocuments.Leaders;

/// <summary>
/// The leader's drawing at its global positions, with or without dragged grips, its frame and its
/// extension line's end mark.
/// </summary>
public abstract partial class LeaderViewRepresentationBase<T>
{
    /// <summary>
    /// The leader drawn at the global positions of its leader point and extension line end.
    /// </summary>
    private bool WorldDraw(IGiWorldDraw worldDraw)
    {
        var positions = GetGlobalPositions();
        return DrawRepresentationByTwoPoint(worldDraw, positions.LeaderPosition, positions.ExtensionLinePosition);
    }

    /// <summary>
    /// The leader drawn with the offsets of its dragged grips: the leader grip moves the leader
    /// point, the extension grip the extension line's end.
    /// </summary>
    private bool WorldDrawWithGripOffset(IGiWorldDraw worldDraw, GripOffsetsProvider<DefaultCustomGripData> gripOffsetsProvider)
    {
        var positions = GetGlobalPositions();
        var leaderPosition = positions.LeaderPosition;
        var extensionLinePosition = positions.ExtensionLinePosition;
        _gripsController.ApplyOffsets(gripOffsetsProvider, ref leaderPosition, ref extensionLinePosition);
        return DrawRepresentationByTwoPoint(worldDraw, leaderPosition, extensionLinePosition);
    }

    /// <summary>
    /// The leader's positions in the view: its own positions carried by the bound instance's
    /// transformation and the view's camera.
    /// </summary>
    private LeaderPositionParameters GetGlobalPositions()
    {
        var leader = GetFamilyOrThrow();
        TransformationMatrixStruct boundInstanceTransformation = GetBoundInstanceTransformationOrThrow();
        var cameraTransformation = GetCameraRotation();
        var worldTransformation = TransformationMatrixStruct.Identity;
        return _globalPositionProvider.GetGlobalPositions(leader, in boundInstanceTransformation, in worldTransformation, in cameraTransformation);
    }

    /// <summary>
    /// The frame around the given bounds: one scaled indent wider on every side.
    /// </summary>
    protected LeaderElementBoundingPoints CalculateFrame(LeaderElementBoundingPoints points)
    {
        var indent = GetScaledIndent();
        return new LeaderElementBoundingPoints(
            new Position2D(points.BottomLeft.X - indent, points.BottomLeft.Y - indent),
            new Position2D(points.BottomRight.X + indent, points.BottomRight.Y - indent),
            new Position2D(points.TopLeft.X - indent, points.TopLeft.Y + indent),
            new Position2D(points.TopRight.X + indent, points.TopRight.Y + indent));
    }

    /// <summary>
    /// The extension line from the leader's edge to its end, marked at the end as the leader's
    /// extension line type asks; the mark is as long as the view's leader arrows.
    /// </summary>
    protected void DrawExtensionLineWithType(IGiWorldDraw worldDraw, IGiGeometry geometry, Position2D edgePoint, Position2D endPoint)
    {
        Guard.ThrowIf.Argument.IsNull(worldDraw, nameof(worldDraw));
        Guard.ThrowIf.Argument.IsNull(geometry, nameof(geometry));
        var leader = GetFamilyOrThrow();
        geometry.Line(edgePoint.ToPosition3D(Meter.Zero), endPoint.ToPosition3D(Meter.Zero), Vector3.ZAxis);

        // The mark is as long as the view's leader arrows, in paper units scaled to the drawing.
        if (!DwgViewDataEntry.TryGetData(out ISpaceDwgViewData? viewData))
        {
            return;
        }

        Meter size = viewData.GetLeaderArrowLength().Meter * (double)viewData.DocumentScale;
        if (size <= Meter.Zero)
        {
            return;
        }

        var ratioX = (endPoint.X - edgePoint.X) / size;
        var ratioY = (endPoint.Y - edgePoint.Y) / size;
        var norm = Math.Sqrt(ratioX * ratioX + ratioY * ratioY);
        // A line of no length has no direction to mark.
        if (norm <= double.Epsilon)
        {
            return;
        }

        var along = (X: ratioX / norm, Y: ratioY / norm);
        Position3D At(double back, double side) => new(
            endPoint.X - size * (back * along.X + side * along.Y),
            endPoint.Y - size * (back * along.Y - side * along.X),
            Meter.Zero);
        var end = endPoint.ToPosition3D(Meter.Zero);

        switch (leader.ExtensionLineType)
        {
            case LeaderExtensionLineType.Line:
                break;
            case LeaderExtensionLineType.OpenArrow:
                geometry.Polyline(stackalloc Position3D[] { At(1, 1.0 / 3), end, At(1, -1.0 / 3) }, Vector3.ZAxis);
                break;
            case LeaderExtensionLineType.Arrow:
                geometry.Polygon(stackalloc Position3D[] { At(1, 1.0 / 3), end, At(1, -1.0 / 3) });
                break;
            case LeaderExtensionLineType.HalfArrow:
                geometry.Line(At(1, 1.0 / 3), end, Vector3.ZAxis);
                break;
            case LeaderExtensionLineType.Serif:
                geometry.Line(At(0.5, 0.5), At(-0.5, -0.5), Vector3.ZAxis);
                break;
            case LeaderExtensionLineType.Dot:
                geometry.Circle(end, Length.CreateOrThrow(size / 4), Vector3.ZAxis);
                break;
            case LeaderExtensionLineType.LevelLeader:
                var left = new Position3D(endPoint.X - size / 2, endPoint.Y + size / 2, Meter.Zero);
                var right = new Position3D(endPoint.X + size / 2, endPoint.Y + size / 2, Meter.Zero);
                geometry.Polyline(stackalloc Position3D[] { end, left, right, end }, Vector3.ZAxis);
                break;
            default:
                throw new ArgumentOutOfRangeException(nameof(leader.ExtensionLineType), leader.ExtensionLineType, null);
        }
    }

    private sealed partial class LeaderGripsController
    {
        /// <summary>
        /// The leader's two grips, at its leader point and its extension line end (the grip group's
        /// positions, in the view's plane) turned by the camera into world coordinates.
        /// </summary>
        public IEnumerable<DefaultCustomGripData> GetGripData(ReadOnlyList<IDataCacheEntry<GripGroup>> gripGroups, TransformationMatrixStruct cameraRotation)
        {
            var grips = new List<DefaultCustomGripData>(GripsCount);
            var locations = new Position3D[GripsCount];
            foreach (var gripGroup in gripGroups)
            {
                if (!gripGroup.TryGetData(out var groupData))
                {
                    continue;
                }

                for (var index = 0; index < GripsCount && index < groupData.GripPositions.Count; index++)
                {
                    var location = cameraRotation.Transform(groupData.GripPositions[index]);
                    locations[index] = location;
                    grips.Add(new DefaultCustomGripData(new InstanceGrip(gripGroup.Id, index, location, GripMode.ServerSideGrip)));
                }
            }

            _lastProvidedGrips = grips;
            _lastWCSGripsLocations = locations;
            _lastCameraRotation = cameraRotation;
            return grips;
        }

        /// <summary>
        /// Moves the leader point by the leader grip's offset and the extension line end by the
        /// extension grip's, each offset turned from world coordinates back into the view's plane.
        /// </summary>
        public void ApplyOffsets(GripOffsetsProvider<DefaultCustomGripData> gripOffsetsProvider, ref Position2D leaderPosition, ref Position2D extensionLinePosition)
        {
            var worldToPlane = _lastCameraRotation.WithoutTranslation().Inverse();
            foreach (var (grip, offset) in gripOffsetsProvider.GetOffsets(in worldToPlane))
            {
                switch (grip.Index)
                {
                    case LeaderGripIndex:
                        leaderPosition = new Position2D(leaderPosition.X + offset.X, leaderPosition.Y + offset.Y);
                        break;
                    case ExtensionGripIndex:
                        extensionLinePosition = new Position2D(extensionLinePosition.X + offset.X, extensionLinePosition.Y + offset.Y);
                        break;
                }
            }
        }
    }
}
