namespace Eldeza.LayersSettings.DataModel.LayerSettings;

/// <summary>
/// The settings of the layer the leaders are drawn on.
/// </summary>
public interface IConcurrentLeaderLayerSettings : IConcurrentLayerSettings
{
}
