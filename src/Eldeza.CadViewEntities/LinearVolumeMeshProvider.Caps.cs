using Eldeza.ModelsRepository.BasicData;
using Prisarix.Common.ValueObjects.Common;
using System;
using static Prisarix.Common.InternationalSystemOfUnits.Access.ValueObjectsAccess;

namespace Eldeza.CadViewEntities;

internal sealed partial class LinearVolumeMeshProvider
{
    /// <summary>
    /// Writes one end cap of the volume: the contour's vertices taken into model space by the profile's transformation,
    /// and the cap's triangles (<see cref="GetProfileMeshSize"/> gives both counts): a triangle as it is, a quad as two
    /// triangles, a larger contour as a fan around an extra centre vertex written after the contour's vertices.
    /// Indices are offset by <paramref name="firstVertexIndex"/>, the cap's first vertex in the whole mesh.
    /// </summary>
    private static void ContourToMesh(ProfileContour contour, in TransformationMatrixStruct transformation, Span<Position3D> vertices,
        Span<int> indices, int firstVertexIndex)
    {
        var count = contour.Vertices.Count;
        for (var i = 0; i < count; i++)
        {
            vertices[i] = transformation.Transform(contour.Vertices[i]);
        }

        switch (count)
        {
            case 3:
                SetTriangle(indices, 0, firstVertexIndex, 0, 1, 2);
                break;
            case 4:
                SetTriangle(indices, 0, firstVertexIndex, 0, 1, 2);
                SetTriangle(indices, 1, firstVertexIndex, 0, 2, 3);
                break;
            default:
                double x = 0, y = 0, z = 0;
                foreach (var vertex in contour.Vertices)
                {
                    x += Meter.ValueInMeter(vertex.X);
                    y += Meter.ValueInMeter(vertex.Y);
                    z += Meter.ValueInMeter(vertex.Z);
                }

                vertices[count] = transformation.Transform(new Position3D(Meter.FromMeter(x / count), Meter.FromMeter(y / count), Meter.FromMeter(z / count)));
                for (var i = 0; i < count; i++)
                {
                    SetTriangle(indices, i, firstVertexIndex, i, (i + 1) % count, count);
                }

                break;
        }
    }

    private static void SetTriangle(Span<int> indices, int triangle, int firstVertexIndex, int a, int b, int c)
    {
        indices[triangle * 3] = firstVertexIndex + a;
        indices[triangle * 3 + 1] = firstVertexIndex + b;
        indices[triangle * 3 + 2] = firstVertexIndex + c;
    }
}
