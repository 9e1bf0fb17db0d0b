namespace Eldeza.LayersSettings.DataModel.LayerSettings;

/// <summary>
/// The settings of the layer the graphic symbols are drawn on.
/// </summary>
public interface IConcurrentGraphicSymbolLayerSettings : IConcurrentLayerSettings
{
}
