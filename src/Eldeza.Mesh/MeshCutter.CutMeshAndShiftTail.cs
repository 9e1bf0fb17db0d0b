using Prisarix.Common.InternationalSystemOfUnits;
using Prisarix.Common.ValueObjects.Common;

namespace Eldeza.Mesh;

internal sealed partial class MeshCutter
{
    /// <summary>
    /// Splits the mesh into the head (the part before the start plane) and the tail (the part after
    /// the end plane); the slab between the planes is dropped. The tail is shifted back by the cut
    /// length along the cut direction, which <paramref name="build"/> gets as ShiftingMeshLocation.
    /// </summary>
    private T CutMeshAndShiftTailMesh<T>(Mesh mesh, Func<MeshCutInfo, T> build)
    {
        var head = MeshBuildingInfoPool.Instance.Get();
        var tail = MeshBuildingInfoPool.Instance.Get();
        try
        {
            head.AllVertices.AddRange(mesh.Vertices);
            tail.AllVertices.AddRange(mesh.Vertices);

            var positions = new VertexPosition[mesh.Vertices.Count];
            FillVertexPositions(mesh.Vertices, positions);

            for (int i = 0; i + Mesh.VerticesInTriangle <= mesh.Faces.Count; i += Mesh.VerticesInTriangle)
            {
                int i1 = mesh.Faces[i], i2 = mesh.Faces[i + 1], i3 = mesh.Faces[i + 2];
                AddTrianglePart(head, VertexPosition.BeforeTheClippingArea, positions, i1, i2, i3);
                AddTrianglePart(tail, VertexPosition.AfterTheClippingArea, positions, i1, i2, i3);
            }

            var shift = _cutStartPosition - _cutEndPosition;
            var shiftingMeshLocation = new TransformationMatrixStruct(
                new Position3D(shift * _normalToCut.X, shift * _normalToCut.Y, shift * _normalToCut.Z),
                Vector3.XAxis,
                Vector3.YAxis,
                Vector3.ZAxis);

            return build(new MeshCutInfo(head, tail, shiftingMeshLocation));
        }
        finally
        {
            MeshBuildingInfoPool.Instance.Return(head);
            MeshBuildingInfoPool.Instance.Return(tail);
        }
    }

    /// <summary>
    /// Adds the part of the triangle on the targetPosition side: the whole triangle when all its
    /// corners are there, the clipped part when only some are, nothing otherwise.
    /// </summary>
    private void AddTrianglePart(MeshBuildingInfo buildingInfo, VertexPosition targetPosition,
                                 ReadOnlySpan<VertexPosition> positions, int i1, int i2, int i3)
    {
        int kept = (positions[i1] == targetPosition ? 1 : 0) + (positions[i2] == targetPosition ? 1 : 0) + (positions[i3] == targetPosition ? 1 : 0);
        if (kept == Mesh.VerticesInTriangle)
        {
            buildingInfo.AddTriangleFace(i1, i2, i3);
        }
        else if (kept > 0)
        {
            ClipInsideArea(buildingInfo, targetPosition, positions, i1, i2, i3);
        }
    }

    /// <summary>
    /// The point where segment first–second crosses the plane at planePosition along the unit
    /// normal.
    /// </summary>
    private static Position3D FindIntersectionPoint(Position3D first, Position3D second, Vector3 normal, Meter planePosition)
    {
        var firstPosition = PositionAlongVector(normal, first);
        var secondPosition = PositionAlongVector(normal, second);
        var ratio = (planePosition - firstPosition) / (secondPosition - firstPosition);

        return new Position3D(
            first.X + (second.X - first.X) * ratio,
            first.Y + (second.Y - first.Y) * ratio,
            first.Z + (second.Z - first.Z) * ratio);
    }

    /// <summary>
    /// The head and tail being built, and the shift the tail gets.
    /// </summary>
    private readonly record struct MeshCutInfo(
        MeshBuildingInfo HeadMeshBuildingInfo,
        MeshBuildingInfo TailMeshBuildingInfo,
        TransformationMatrixStruct ShiftingMeshLocation);

    private sealed partial class MeshBuildingInfo
    {
        /// <summary>
        /// The vertices the faces use, in their original order, moved by the transformation, with
        /// the faces renumbered to them.
        /// </summary>
        public Mesh GetMesh(TransformationMatrixStruct transformation)
        {
            _oldToNewVertexIdMap.Clear();
            var vertices = new List<Position3D>(_usedVerticesIds.Count);
            for (int index = 0; index < AllVertices.Count; index++)
            {
                if (_usedVerticesIds.Contains(index))
                {
                    _oldToNewVertexIdMap.Add(index, vertices.Count);
                    vertices.Add(transformation.Transform(AllVertices[index]));
                }
            }

            return new Mesh(vertices, _faces.Select(index => _oldToNewVertexIdMap[index]).ToArray());
        }

        /// <summary>
        /// The box of the vertices the faces use, moved by the transformation; None without faces.
        /// </summary>
        public BoundingBox3D GetBoundingBox3D(TransformationMatrixStruct transformation)
        {
            return BoundingBox3D.Create(_usedVerticesIds.Select(index => transformation.Transform(AllVertices[index])).ToList());
        }
    }
}
