using System.Collections.Generic;
using Eldeza.CadViewEntities;
using Prisarix.Common.ValueObjects.Common;
using IGiWorldGeometry = Eldeza.CadViewEntities.IGiWorldGeometry;

namespace Eldeza.CadViewDocuments;

/// <summary>
/// The outline's prism: its vertices and its edges.
/// </summary>
readonly partial struct ViewClipReferenceOutline
{
    /// <summary>
    /// The bottom ring's vertices, then the top ring's (none for a flat height), carried by
    /// <paramref name="transformation"/>.
    /// </summary>
    public Position3D[] GetVertices(in TransformationMatrixStruct transformation)
    {
        var vertices = new List<Position3D>(_contour.Count * 2);
        foreach (var bottom in _contour)
        {
            vertices.Add(transformation.Transform(bottom));
        }

        if (_hasTop)
        {
            foreach (var bottom in _contour)
            {
                vertices.Add(transformation.Transform(Lift(bottom)));
            }
        }

        return vertices.ToArray();
    }

    /// <summary>
    /// The bottom ring closed, then the top ring closed and the vertical edges joining them
    /// (no top for a flat height).
    /// </summary>
    public void DrawEdges(IGiWorldGeometry geometry)
    {
        Guard.ThrowIf.Argument.IsNull(geometry, nameof(geometry));
        if (_contour.Count == 0)
        {
            return;
        }

        var bottomRing = new Position3D[_contour.Count + 1];
        var topRing = new Position3D[_contour.Count + 1];
        for (var index = 0; index <= _contour.Count; index++)
        {
            bottomRing[index] = _contour[index % _contour.Count];
            topRing[index] = Lift(bottomRing[index]);
        }

        geometry.Polyline(bottomRing, Vector3.ZAxis);
        if (!_hasTop)
        {
            return;
        }

        geometry.Polyline(topRing, Vector3.ZAxis);
        for (var index = 0; index < _contour.Count; index++)
        {
            geometry.Line(bottomRing[index], topRing[index], Vector3.ZAxis);
        }
    }
}
