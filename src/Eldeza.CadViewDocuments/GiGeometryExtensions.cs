/*
 * Draws a 3D bounding box as one shell. The eight corners are written into a stack buffer, and a
 * fixed index table gives twelve triples of corner positions.
 */
using Eldeza.CadViewEntities;
using Prisarix.Common.Guard;
using Prisarix.Common.ValueObjects.Common;

namespace Eldeza.CadViewDocuments
{
    internal static class GiGeometryExtensions
    {
        private const int BoundBoxVerticesCount = 8;

        /// <summary>
        /// Each value indexes the corner order set by FillBoundingBoxVertices. Changing that order
        /// changes which corners each triple joins.
        /// </summary>
        private static readonly IReadOnlyList<int> BoundingBoxIndices = new int[]
        {
            0, 1, 2,
            0, 2, 3,
            4, 6, 5,
            4, 7, 6,
            4, 5, 3,
            6, 1, 0,
            3, 2, 4,
            3, 5, 6,
            1, 6, 7,
            1, 7, 2,
            6, 0, 3,
            4, 2, 7
        };

        public static void DrawBoundingBox(this IGiGeometry geometry, BoundingBox3D boundingBox3D)
        {
            Guard.ThrowIf.Argument.IsNull(geometry, nameof(geometry));

            // stackalloc avoids a heap array per draw. The span is valid only for the duration of
            // this call.
            Span<Position3D> vertices = stackalloc Position3D[BoundBoxVerticesCount];
            FillBoundingBoxVertices(boundingBox3D, vertices);

            geometry.Shell(vertices, BoundingBoxIndices);
        }

        private static void FillBoundingBoxVertices(BoundingBox3D boundingBox3D, Span<Position3D> vertices)
        {
            var min = boundingBox3D.Min;
            var max = boundingBox3D.Max;
            // Corners 0 to 3 lie at min Z and corners 4 to 7 at max Z. For example, with min
            // (0,0,0) and max (1,2,3), corner 1 is (0,2,0) and corner 5 is (1,0,3).
            vertices[0] = min;
            vertices[1] = new Position3D(min.X, max.Y, min.Z);
            vertices[2] = new Position3D(max.X, max.Y, min.Z);
            vertices[3] = new Position3D(max.X, min.Y, min.Z);
            vertices[4] = max;
            vertices[5] = new Position3D(max.X, min.Y, max.Z);
            vertices[6] = new Position3D(min.X, min.Y, max.Z);
            vertices[7] = new Position3D(min.X, max.Y, max.Z);
        }
    }
}
