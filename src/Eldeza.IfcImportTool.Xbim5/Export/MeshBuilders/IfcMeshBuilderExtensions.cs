/*
 * Fills an empty mesh builder from either a ready mesh or a room outline. A mesh is copied as it
 * is. A room becomes three passes that append floor, ceiling and wall geometry one after another,
 * each through a small struct that RoomGeometry calls back with vertices and triangle indices.
 * Because each pass numbers its indices from zero, every pass after the first reads the builder's
 * vertex count beforehand and adds it to its indices. The empty-builder precondition lets the
 * first pass skip that shift.
 */
using System;
using System.Collections.Generic;
using Eldeza.Geometry.Customization;
using Eldeza.Geometry.Room;
using Eldeza.GraphicPrimitives.DTO;
using Prisarix.Collections.WriteProtected.ReadOnly.List;

namespace Eldeza.IfcImportTool.Xbim5.Export.MeshBuilders
{
    internal static class IfcMeshBuilderExtensions
    {
        public static void AddMesh(this IIfcMeshBuilder meshBuilder, MeshDataTransferObject mesh)
        {
            Guard.ThrowIf.Argument.IsNull(meshBuilder);
            Guard.ThrowIf.Argument.IsNull(mesh);
            // Mesh indices start at zero and are added without offset, so any vertex already
            // present would make them point at the wrong vertices.
            Guard.ThrowIf.Precondition.Failed(
                meshBuilder.VerticesCount == 0,
                $"Mesh builder is not empty: {meshBuilder.VerticesCount} vertices");

            meshBuilder.AddVertices(mesh.Vertices.ToReadOnly());
            meshBuilder.AddFaces(mesh.Faces.ToReadOnly());
        }

        public static bool TryAddRoom(this IIfcMeshBuilder meshBuilder, RoomDto room)
        {
            Guard.ThrowIf.Argument.IsNull(meshBuilder);
            Guard.ThrowIf.Argument.IsNull(room);
            Guard.ThrowIf.Precondition.Failed(
                meshBuilder.VerticesCount == 0,
                $"Mesh builder is not empty: {meshBuilder.VerticesCount} vertices");

            // Two points or fewer enclose no area, so the builder is left untouched and the caller
            // learns that nothing was added.
            if (room.ReferencePoints.Count <= 2)
            {
                return false;
            }

            var vertices = room.ReferencePoints.ToReadOnly();
            var floorGeometryBuilder = new RoomFloorFaceSetBuilder(meshBuilder);

            // The floor adds its vertices from index 0 onward, so its face indices need no shift.
            RoomGeometry.GenerateFloorMesh(vertices, ref floorGeometryBuilder);

            // The offset is read after the floor pass: if the floor added 4 vertices, the
            // ceiling's triangle (0, 1, 2) is stored as (4, 5, 6).
            var ceilingGeometryBuilder = new RoomCeilingFaceSetBuilder(
                meshBuilder,
                meshBuilder.VerticesCount,
                room.Height);

            // The floor triangulation is reused for the ceiling, lifted by the height with its upward winding.
            RoomGeometry.GenerateFloorMesh(vertices, ref ceilingGeometryBuilder);

            // Read after the ceiling pass, so with 4 floor and 4 ceiling vertices the wall indices
            // start at 8.
            var wallsGeometryBuilder = new RoomWallsFaceSetBuilder(meshBuilder, meshBuilder.VerticesCount);

            RoomGeometry.GenerateWallsMesh(vertices, room.Height, ref wallsGeometryBuilder);

            return true;
        }

        private static void AddFaces(this IIfcMeshBuilder meshBuilder, ReadOnlyList<int> indices)
        {
            AddFaces(meshBuilder, indices, 0);
        }

        /// <summary>
        /// Splits a flat index list into consecutive triples and shifts each one by the offset. For
        /// example, [0, 1, 2, 2, 3, 0] with offset 4 gives faces (4, 5, 6) and (6, 7, 4). A count
        /// that is not divisible by three throws before any face is added.
        /// </summary>
        private static void AddFaces(this IIfcMeshBuilder meshBuilder, ReadOnlyList<int> indices, int indexOffset)
        {
            Guard.ThrowIf.Precondition.Failed(
                indices.Count % 3 == 0,
                $"Wrong indices count: {indices.Count}");

            var trianglesCount = indices.Count / 3;

            for (var i = 0; i < trianglesCount; i++)
            {
                var baseIndex = i * 3;
                var face = new MeshFace(
                    indices[baseIndex],
                    indices[baseIndex + 1],
                    indices[baseIndex + 2]);

                meshBuilder.AddFace(face.AddOffset(indexOffset));
            }
        }

        /// <summary>
        /// Copies each position into a MeshPoint in list order, so a vertex's place in the list
        /// becomes its index.
        /// </summary>
        private static void AddVertices(this IIfcMeshBuilder meshBuilder, ReadOnlyList<Position3DDataTransferObject> vertices)
        {
            foreach (var vertex in vertices)
            {
                MeshPoint point = new(vertex.X, vertex.Y, vertex.Z);

                meshBuilder.AddVertex(point);
            }
        }

        /// <summary>
        /// Receives the floor triangulation and writes it into the builder without a shift and with
        /// reversed winding.
        /// </summary>
        private readonly struct RoomFloorFaceSetBuilder :
            IVerticesAggregator<Position3DDataTransferObject>,
            IFacesAggregatorAtOnce
        {
            private readonly IIfcMeshBuilder _meshBuilder;

            public RoomFloorFaceSetBuilder(IIfcMeshBuilder meshBuilder)
            {
                Guard.ThrowIf.Argument.IsNull(meshBuilder);

                _meshBuilder = meshBuilder;
            }

            /// <summary>
            /// Capacity hints are ignored here and in the other builders; vertices and faces are
            /// appended one at a time.
            /// </summary>
            public void EnsureVerticesCapacity(int count)
            {
                // nothing to do
            }

            public void AddVertex(in Position3DDataTransferObject vertex)
            {
                MeshPoint point = new(vertex.X, vertex.Y, vertex.Z);

                _meshBuilder.AddVertex(point);
            }

            public void SetFaces(IReadOnlyList<int> indices)
            {
                Guard.ThrowIf.Argument.IsNull(indices);

                // The triangulation winds counter-clockwise seen from above; each triangle's last two
                // corners are swapped so the floor faces down, out of the room.
                var reversed = new int[indices.Count];
                // The loop steps by whole triangles. If the count is not a multiple of three, the
                // trailing slots keep 0 and AddFaces rejects the list.
                for (var i = 0; i + 2 < reversed.Length; i += 3)
                {
                    reversed[i] = indices[i];
                    reversed[i + 1] = indices[i + 2];
                    reversed[i + 2] = indices[i + 1];
                }

                IReadOnlyList<int> floorIndices = reversed;
                _meshBuilder.AddFaces(floorIndices.ToReadOnly());
            }

            /// <summary>
            /// Interface calls are forwarded to the public method, so both paths add the same
            /// point.
            /// </summary>
            void IVerticesAggregator<Position3DDataTransferObject>.AddVertex(in Position3DDataTransferObject vertex)
            {
                AddVertex(vertex);
            }
        }

        /// <summary>
        /// Copies the floor outline raised by the room height and shifts the triangulation by the
        /// offset, keeping the winding it is given.
        /// </summary>
        private readonly struct RoomCeilingFaceSetBuilder :
            IVerticesAggregator<Position3DDataTransferObject>,
            IFacesAggregatorAtOnce
        {
            private readonly IIfcMeshBuilder _meshBuilder;
            private readonly int _indexOffset;
            private readonly double _height;

            public RoomCeilingFaceSetBuilder(IIfcMeshBuilder meshBuilder, int indexOffset, double height)
            {
                Guard.ThrowIf.Argument.IsNull(meshBuilder);

                _meshBuilder = meshBuilder;
                _indexOffset = indexOffset;
                _height = height;
            }

            public void EnsureVerticesCapacity(int count)
            {
                // nothing to do
            }

            public void AddVertex(in Position3DDataTransferObject vertex)
            {
                // Only Z changes, so each ceiling vertex lies directly above its floor vertex at a
                // distance of _height.
                MeshPoint point = new(vertex.X, vertex.Y, vertex.Z + _height);

                _meshBuilder.AddVertex(point);
            }

            public void SetFaces(IReadOnlyList<int> indices)
            {
                Guard.ThrowIf.Argument.IsNull(indices);

                _meshBuilder.AddFaces(indices.ToReadOnly(), _indexOffset);
            }

            void IVerticesAggregator<Position3DDataTransferObject>.AddVertex(in Position3DDataTransferObject vertex)
            {
                AddVertex(vertex);
            }
        }

        /// <summary>
        /// Takes wall triangles one at a time and shifts each one by the count of floor and ceiling
        /// vertices already added; wall vertices keep their positions unchanged.
        /// </summary>
        private readonly struct RoomWallsFaceSetBuilder :
            IVerticesAggregator<Position3DDataTransferObject>,
            IFacesAggregatorByOne
        {
            private readonly IIfcMeshBuilder _meshBuilder;
            private readonly int _indexOffset;

            public RoomWallsFaceSetBuilder(IIfcMeshBuilder meshBuilder, int indexOffset)
            {
                Guard.ThrowIf.Argument.IsNull(meshBuilder);

                _meshBuilder = meshBuilder;
                _indexOffset = indexOffset;
            }

            public void EnsureFacesCapacity(int count)
            {
                // nothing to do
            }

            public void AddVertex(in Position3DDataTransferObject vertex)
            {
                MeshPoint point = new(vertex.X, vertex.Y, vertex.Z);

                _meshBuilder.AddVertex(point);
            }

            public void EnsureVerticesCapacity(int count)
            {
                // nothing to do
            }

            public void AddFace(int i1, int i2, int i3)
            {
                // The offset is applied here directly rather than through MeshFace.AddOffset, with
                // the same result.
                MeshFace face = new(i1 + _indexOffset, i2 + _indexOffset, i3 + _indexOffset);

                _meshBuilder.AddFace(face);
            }

            void IVerticesAggregator<Position3DDataTransferObject>.AddVertex(in Position3DDataTransferObject vertex)
            {
                AddVertex(vertex);
            }
        }
    }
}
