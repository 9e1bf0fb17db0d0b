namespace Eldeza.IfcImportTool.Xbim5.Export.MeshBuilders;

/// <summary>
/// Collects the vertices and triangle faces of one IFC shape.
/// </summary>
internal interface IIfcMeshBuilder
{
    int VerticesCount { get; }

    void AddVertex(in MeshPoint point);

    /// <summary>
    /// Adds a triangle by the zero-based indices of its vertices.
    /// </summary>
    void AddFace(in MeshFace face);
}
