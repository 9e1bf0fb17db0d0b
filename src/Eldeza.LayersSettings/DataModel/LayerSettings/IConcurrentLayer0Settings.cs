namespace Eldeza.LayersSettings.DataModel.LayerSettings;

/// <summary>
/// The settings of the CAD host's own layer "0", which auxiliary graphics (construction markers) are drawn on.
/// </summary>
public interface IConcurrentLayer0Settings : IConcurrentLayerSettings
{
}
