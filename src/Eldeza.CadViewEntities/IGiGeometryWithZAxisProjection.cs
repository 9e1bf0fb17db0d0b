namespace Eldeza.CadViewEntities;

/// <summary>
/// A geometry that lays what it draws onto the Z plane of the view's projection; its model
/// transforms are those of the model before the projection.
/// </summary>
public interface IGiGeometryWithZAxisProjection : IGiGeometry;
