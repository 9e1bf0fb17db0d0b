/*
 * Builds a triangle mesh for a sphere of the given radius from a latitude-longitude grid of
 * horizontalLines rings with verticalLines points each. It then joins neighbouring rings with two
 * triangles per grid cell, wrapping the last column back to the first.
 */
using Prisarix.Common.ValueObjects.Common;

namespace Eldeza.CadViewDocuments;

public sealed class SphereTessellator : ISphereTessellator
{
    private readonly int _horizontalLines;
    private readonly int _verticalLines;

    public SphereTessellator(int horizontalLines, int verticalLines)
    {
        Guard.ThrowIf.Argument.NegativeOrZero(horizontalLines);
        Guard.ThrowIf.Argument.NegativeOrZero(verticalLines);

        _horizontalLines = horizontalLines;
        _verticalLines = verticalLines;
    }

    public Eldeza.Mesh.Mesh Tessellate(Length radius)
    {
        Guard.ThrowIf.Argument.IsNull(radius);

        var positions = new Position3D[_horizontalLines * _verticalLines];
        var k = 0;

        for (var i = 0; i < _horizontalLines; i++)
        {
            for (var j = 0; j < _verticalLines; j++)
            {
                var latHorLinesMinusOne = _horizontalLines - 1;
                // Ring i sits at polar angle π·i/(h−1), so ring 0 is the +Z pole and the last ring
                // is the −Z pole, where all points of the ring coincide. Point j sits at azimuth
                // 2π·j/v.
                var x = Math.Sin(Math.PI * i / latHorLinesMinusOne) * Math.Cos(2 * Math.PI * j / _verticalLines);
                var y = Math.Sin(Math.PI * i / latHorLinesMinusOne) * Math.Sin(2 * Math.PI * j / _verticalLines);
                var z = Math.Cos(Math.PI * i / latHorLinesMinusOne);

                positions[k++] = new Position3D(x * radius, y * radius, z * radius);
            }
        }

        // Each pair of neighbouring rings gets v quads of six indices; for h=3 and v=4 that is
        // 2·4·6 = 48 indices over 12 positions.
        var indices = new int[(_horizontalLines - 1) * _verticalLines * 6];
        k = 0;

        for (var i = 0; i < _horizontalLines - 1; i++)
        {
            for (var j = 0; j < _verticalLines - 1; j++)
            {
                var triangleIndex = i * _verticalLines + j;

                indices[k++] = triangleIndex;
                indices[k++] = triangleIndex + 1;
                indices[k++] = triangleIndex + 1 + _verticalLines;
                indices[k++] = triangleIndex;
                indices[k++] = triangleIndex + 1 + _verticalLines;
                indices[k++] = triangleIndex + _verticalLines;
            }

            // Seam quad joining the last column to column 0 of the same two rings: for i=0 and v=4
            // it emits 3, 0, 4 and 3, 4, 7.
            indices[k++] = (i + 1) * _verticalLines - 1;
            indices[k++] = i * _verticalLines;
            indices[k++] = (i + 1) * _verticalLines;
            indices[k++] = (i + 1) * _verticalLines - 1;
            indices[k++] = (i + 1) * _verticalLines;
            indices[k++] = (i + 2) * _verticalLines - 1;
        }

        return new Eldeza.Mesh.Mesh(positions, indices);
    }
}
