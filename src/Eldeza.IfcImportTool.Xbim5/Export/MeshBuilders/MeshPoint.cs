namespace Eldeza.IfcImportTool.Xbim5.Export.MeshBuilders;

/// <summary>
/// A mesh vertex in the model's length unit.
/// </summary>
internal readonly record struct MeshPoint(double X, double Y, double Z);
