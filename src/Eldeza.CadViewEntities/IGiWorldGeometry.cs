namespace Eldeza.CadViewEntities;

/// <summary>
/// The geometry of a world draw, in model values.
/// </summary>
public interface IGiWorldGeometry : IGiGeometry;
