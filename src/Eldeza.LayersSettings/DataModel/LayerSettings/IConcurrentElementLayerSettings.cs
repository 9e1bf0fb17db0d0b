namespace Eldeza.LayersSettings.DataModel.LayerSettings;

/// <summary>
/// The settings of the layer the elements (products, rooms, volumes) are drawn on.
/// </summary>
public interface IConcurrentElementLayerSettings : IConcurrentLayerSettings
{
}
