/*
 * Splits a mesh at a slab between two planes perpendicular to the normalized cut direction, placed
 * at CutStart and CutStart + CutLength from the origin. Vertices are classified against the slab,
 * triangles that straddle a plane are clipped, and new edge points go into pooled MeshBuildingInfo
 * builders that cache them per edge. Both public methods pass a callback to a shared cutting
 * overload, which hands it head and tail builders plus the ShiftingMeshLocation used to place the
 * tail.
 */
using Microsoft.Extensions.ObjectPool;
using Prisarix.Common.Guard;
using Prisarix.Common.InternationalSystemOfUnits;
using Prisarix.Common.ValueObjects.Common;

namespace Eldeza.Mesh;

internal sealed partial class MeshCutter
{
    /// <summary>
    /// Unit length, so projections from PositionAlongVector are distances in metres that can be
    /// compared with the cut positions.
    /// </summary>
    private readonly Prisarix.Common.ValueObjects.Common.Vector3 _normalToCut;
    private readonly Meter _cutStartPosition;
    private readonly Meter _cutEndPosition;

    public MeshCutter(MeshCuttingParameters cuttingParameters)
    {
        cuttingParameters.ThrowIf().Argument.IsNull();

        _normalToCut = cuttingParameters.CutDirection.Normalize();
        _cutStartPosition = cuttingParameters.CutStart;
        // End plane offset; a CutStart of 2 m with a CutLength of 0.5 m puts the slab from 2 m to
        // 2.5 m.
        _cutEndPosition = _cutStartPosition + cuttingParameters.CutLength;
    }

    public BoundingBox3D CalcBoundingBoxForCutMeshAndShiftTailMesh(Mesh mesh)
    {
        mesh.ThrowIf().Argument.IsNull();

        return CutMeshAndShiftTailMesh(mesh, info =>
        {
            var headBoundingBox = info.HeadMeshBuildingInfo.GetBoundingBox3D();
            var tailBoundingBox = info.TailMeshBuildingInfo.GetBoundingBox3D(info.ShiftingMeshLocation);
            return headBoundingBox.AddBoundingBox(ref tailBoundingBox);
        });
    }

    public MeshCutResult CutMeshAndShiftTailMesh(Mesh mesh)
    {
        mesh.ThrowIf().Argument.IsNull();

        // The head mesh uses the identity overload, while the tail mesh is built with
        // ShiftingMeshLocation.
        return CutMeshAndShiftTailMesh(mesh,
            info => new MeshCutResult(info.HeadMeshBuildingInfo.GetMesh(), info.TailMeshBuildingInfo.GetMesh(info.ShiftingMeshLocation)));
    }

    /// <summary>
    /// Dot product of direction and point; direction (0, 0, 1) and point (1, 2, 3) give 3 m.
    /// </summary>
    private static Meter PositionAlongVector(Prisarix.Common.ValueObjects.Common.Vector3 vector, Position3D point)
    {
        return vector.X * point.X + vector.Y * point.Y + vector.Z * point.Z;
    }

    /// <summary>
    /// Returns the AllVertices index of the point where edge index1–index2 crosses the start plane
    /// when position is BeforeTheClippingArea, and the end plane otherwise. Trying both key orders
    /// lets a neighbouring triangle that walks the shared edge the other way reuse that point, so
    /// the cut outline stays connected.
    /// </summary>
    private int GetIndexOfPositionBetween(int index1, int index2, VertexPosition position, MeshBuildingInfo buildingInfo)
    {
        if (buildingInfo.IntersectedPoints.TryGetValue((index1, index2), out int indexOfIntersectedPoint) ||
            buildingInfo.IntersectedPoints.TryGetValue((index2, index1), out indexOfIntersectedPoint))
        {
            return indexOfIntersectedPoint;
        }

        Position3D intersectedPoint = FindIntersectionPoint(
            buildingInfo.AllVertices[index1],
            buildingInfo.AllVertices[index2],
            _normalToCut,
            position == VertexPosition.BeforeTheClippingArea ? _cutStartPosition : _cutEndPosition);

        // The new point takes the next free index, for example 10 when ten vertices exist; only
        // (index1, index2) is stored because lookups try both orders.
        indexOfIntersectedPoint = buildingInfo.AllVertices.Count;
        buildingInfo.AllVertices.Add(intersectedPoint);
        buildingInfo.IntersectedPoints.Add((index1, index2), indexOfIntersectedPoint);

        return indexOfIntersectedPoint;
    }

    /// <summary>
    /// Keeps the part of one triangle that lies on the targetPosition side of its cut plane,
    /// assuming at least one corner at targetPosition but not all three. Each branch lists the kept
    /// corners and the new edge points in the triangle's original cyclic order, which preserves
    /// winding. Two kept corners give a quad and one gives a triangle. faceIndex values index
    /// AllVertices and positions directly.
    /// </summary>
    private void ClipInsideArea(MeshBuildingInfo buildingInfo, VertexPosition targetPosition,
                                ReadOnlySpan<VertexPosition> positions, int faceIndex1, int faceIndex2, int faceIndex3)
    {
        var position1 = positions[faceIndex1];
        var position2 = positions[faceIndex2];
        var position3 = positions[faceIndex3];

        if (position1 == targetPosition)
        {
            if (position2 == targetPosition)
            {
                // Corners 1 and 2 are kept, so the quad is 1, 2, then the point on edge 2–3, then
                // the point on edge 1–3.
                var indexForFirstPoint = GetIndexOfPositionBetween(faceIndex1, faceIndex3, targetPosition, buildingInfo);
                var indexForSecondPoint = GetIndexOfPositionBetween(faceIndex2, faceIndex3, targetPosition, buildingInfo);
                buildingInfo.AddSquareFace(faceIndex1, faceIndex2, indexForSecondPoint, indexForFirstPoint);
            }
            else if (position3 == targetPosition)
            {
                var indexForFirstPoint = GetIndexOfPositionBetween(faceIndex1, faceIndex2, targetPosition, buildingInfo);
                var indexForSecondPoint = GetIndexOfPositionBetween(faceIndex3, faceIndex2, targetPosition, buildingInfo);
                buildingInfo.AddSquareFace(faceIndex1, indexForFirstPoint, indexForSecondPoint, faceIndex3);
            }
            else
            {
                var indexForFirstPoint = GetIndexOfPositionBetween(faceIndex2, faceIndex1, targetPosition, buildingInfo);
                var indexForSecondPoint = GetIndexOfPositionBetween(faceIndex3, faceIndex1, targetPosition, buildingInfo);
                buildingInfo.AddTriangleFace(faceIndex1, indexForFirstPoint, indexForSecondPoint);
            }
        }
        else if (position2 == targetPosition)
        {
            if (position3 == targetPosition)
            {
                var indexForFirstPoint = GetIndexOfPositionBetween(faceIndex2, faceIndex1, targetPosition, buildingInfo);
                var indexForSecondPoint = GetIndexOfPositionBetween(faceIndex3, faceIndex1, targetPosition, buildingInfo);
                buildingInfo.AddSquareFace(faceIndex2, faceIndex3, indexForSecondPoint, indexForFirstPoint);
            }
            else
            {
                var indexForFirstPoint = GetIndexOfPositionBetween(faceIndex1, faceIndex2, targetPosition, buildingInfo);
                var indexForSecondPoint = GetIndexOfPositionBetween(faceIndex3, faceIndex2, targetPosition, buildingInfo);
                buildingInfo.AddTriangleFace(indexForFirstPoint, faceIndex2, indexForSecondPoint);
            }
        }
        else
        {
            var indexForFirstPoint = GetIndexOfPositionBetween(faceIndex1, faceIndex3, targetPosition, buildingInfo);
            var indexForSecondPoint = GetIndexOfPositionBetween(faceIndex2, faceIndex3, targetPosition, buildingInfo);
            buildingInfo.AddTriangleFace(indexForFirstPoint, indexForSecondPoint, faceIndex3);
        }
    }

    /// <summary>
    /// Labels each vertex by its projection, with comparisons tolerant by Meter.Epsilon; for a 2 m
    /// to 2.5 m slab, projections of 1 m, 2.2 m and 3 m give Before, Inside and After.
    /// vertexPositions must hold at least vertices.Count entries.
    /// </summary>
    private void FillVertexPositions(IReadOnlyList<Position3D> vertices, Span<VertexPosition> vertexPositions)
    {
        for (int vertexIndex = 0; vertexIndex < vertices.Count; vertexIndex++)
        {
            var vertex = vertices[vertexIndex];
            var shiftFromCutStartAlongNormal = PositionAlongVector(_normalToCut, vertex);

            VertexPosition vertexPosition;
            if (shiftFromCutStartAlongNormal.LessThan(_cutStartPosition, Meter.Epsilon))
            {
                vertexPosition = VertexPosition.BeforeTheClippingArea;
            }
            else if (shiftFromCutStartAlongNormal.LessThan(_cutEndPosition, Meter.Epsilon))
            {
                vertexPosition = VertexPosition.InsideTheClippingArea;
            }
            else
            {
                vertexPosition = VertexPosition.AfterTheClippingArea;
            }

            vertexPositions[vertexIndex] = vertexPosition;
        }
    }

    /// <summary>
    /// BeforeTheClippingArea selects the start plane in GetIndexOfPositionBetween, and any other
    /// value selects the end plane.
    /// </summary>
    private enum VertexPosition
    {
        BeforeTheClippingArea,
        InsideTheClippingArea,
        AfterTheClippingArea
    }

    private static class MeshBuildingInfoPool
    {
        /// <summary>
        /// Static, so one pool serves every MeshCutter; Lazy's default mode runs this factory only
        /// once, even under concurrent first access.
        /// </summary>
        private static readonly Lazy<ObjectPool<MeshBuildingInfo>> Lazy = new(
            () =>
            {
                var poolProvider = new DefaultObjectPoolProvider();
                var pooledObjectPolicy = new PooledObjectPolicy();
                return poolProvider.Create(pooledObjectPolicy);
            });

        public static ObjectPool<MeshBuildingInfo> Instance => Lazy.Value;

        private sealed class PooledObjectPolicy : IPooledObjectPolicy<MeshBuildingInfo>
        {
            public MeshBuildingInfo Create()
            {
                return new MeshBuildingInfo();
            }

            /// <summary>
            /// Clearing here gives the next renter an empty builder, and returning true lets the
            /// pool keep it.
            /// </summary>
            public bool Return(MeshBuildingInfo obj)
            {
                obj.ThrowIf().Argument.IsNull();

                obj.Clear();

                return true;
            }
        }
    }

    private sealed partial class MeshBuildingInfo
    {
        /// <summary>
        /// Per-cut accumulator: AllVertices holds source and added points by index, _faces is a
        /// flat triangle index list, and _usedVerticesIds holds every index a face references.
        /// </summary>
        private readonly HashSet<int> _usedVerticesIds = new();
        private readonly List<int> _faces = new();
        private readonly Dictionary<int, int> _oldToNewVertexIdMap = new();

        public List<Position3D> AllVertices { get; } = new();

        /// <summary>
        /// Maps an edge, keyed by its endpoint indices in first-seen order, to the index of the
        /// point added on it.
        /// </summary>
        public Dictionary<(int, int), int> IntersectedPoints { get; } = new();
        
        public void AddTriangleFace(int i1, int i2, int i3)
        {
            _faces.Add(i1);
            _faces.Add(i2);
            _faces.Add(i3);

            _usedVerticesIds.Add(i1);
            _usedVerticesIds.Add(i2);
            _usedVerticesIds.Add(i3);
        }

        /// <summary>
        /// Fans the quad from i1 into (i1, i2, i3) and (i1, i3, i4), keeping winding; a plane cut
        /// of a triangle leaves a convex quad, so the diagonal i1–i3 lies inside it.
        /// </summary>
        public void AddSquareFace(int i1, int i2, int i3, int i4)
        {
            AddTriangleFace(i1, i2, i3);
            AddTriangleFace(i1, i3, i4);
        }

        public Mesh GetMesh()
        {
            return GetMesh(TransformationMatrixStruct.Identity);
        }

        public BoundingBox3D GetBoundingBox3D()
        {
            return GetBoundingBox3D(TransformationMatrixStruct.Identity);
        }

        public void Clear()
        {
            _usedVerticesIds.Clear();
            _faces.Clear();
            IntersectedPoints.Clear();
            AllVertices.Clear();
        }
    }
}
