namespace Eldeza.LayersSettings.DataModel.LayerSettings;

/// <summary>
/// The parameters of one of the program's layers, for views of 3D models and for 2D drawings.
/// </summary>
public interface IConcurrentLayerSettings
{
    /// <summary>
    /// The layer's parameters in a 3D model's view.
    /// </summary>
    LayerParameters Layer3DParameters { get; }

    /// <summary>
    /// The layer's parameters in a 2D drawing.
    /// </summary>
    LayerParameters Layer2DParameters { get; }
}
