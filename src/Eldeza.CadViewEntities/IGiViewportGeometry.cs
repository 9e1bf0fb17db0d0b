namespace Eldeza.CadViewEntities;

/// <summary>
/// The geometry of a viewport draw, in model values.
/// </summary>
public interface IGiViewportGeometry : IGiGeometry;
