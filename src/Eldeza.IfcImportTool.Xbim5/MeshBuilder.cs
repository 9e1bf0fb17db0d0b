/*
 * Builds mesh DTOs from xbim meshes, deduplicating through the base builder with an
 * EpsilonMeshComparer. Each mesh is de-indexed into per-triangle positions scaled to millimetres.
 */
using Eldeza.GraphicPrimitives.DTO;
using Eldeza.GraphicPrimitives.Graphics;
using Xbim.ModelGeometry.Scene;

namespace Eldeza.IfcImportTool.Xbim5;

internal sealed class MeshBuilder : IfcTransferObjectBuilder<XbimMeshGeometry3D, XbimMeshGeometry3D, MeshDataTransferObject>
{
    private readonly IfcPrimitivesConverter _primitivesConverter;

    public MeshBuilder(IfcPrimitivesConverter primitivesConverter) : base(new EpsilonMeshComparer())
    {
        Guard.ThrowIf.Argument.IsNull(primitivesConverter, nameof(primitivesConverter));

        _primitivesConverter = primitivesConverter;
    }

    protected override MeshDataTransferObject Build(XbimMeshGeometry3D mesh)
    {
        Guard.ThrowIf.Argument.IsNull(mesh, nameof(mesh));

        var positions = mesh.Positions;
        var scale = _primitivesConverter.ToMmScaleFactor;
        // Each triangle index is replaced by its position, so shared vertices are duplicated. Two
        // triangles sharing an edge, with 4 positions and 6 indices, produce 6 positions.
        var meshPositionsInTrianglesOrder = mesh.TriangleIndices.Select(i => positions[i]).Select(v => new Position3DDataTransferObject(v.X * scale, 
            v.Y * scale, v.Z * scale)).ToList();
        // The traversal is built from the position count alone, which relies on positions already
        // being in consecutive triangle order.
        var traversalIndices = VertexTraversalBuilder.CreateFrom3PointsFaces(meshPositionsInTrianglesOrder.Count);
        return new(meshPositionsInTrianglesOrder, traversalIndices);
    }
}
