using Eldeza.Core.Container.Attributes;
using Eldeza.Core.Container.LifetimeScopes;

namespace Eldeza.LayersSettings.DataModel.LayerSettings;

/// <summary>
/// The layer of the elements (products, rooms, volumes): named "Element" in both kinds of view, with the default parameters.
/// </summary>
[InstancePerMatchingLifetimeScope(typeof(IApplicationLifetimeTag))]
internal sealed class ConcurrentElementLayerSettings : ConcurrentDefaultLayerSettings, IConcurrentElementLayerSettings
{
    public ConcurrentElementLayerSettings()
        : base("Element")
    {
    }
}
