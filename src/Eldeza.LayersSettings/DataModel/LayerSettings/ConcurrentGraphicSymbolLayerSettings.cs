using Eldeza.Core.Container.Attributes;
using Eldeza.Core.Container.LifetimeScopes;

namespace Eldeza.LayersSettings.DataModel.LayerSettings;

/// <summary>
/// The layer of the graphic symbols: named "GraphicSymbol" in both kinds of view, with the default parameters.
/// </summary>
[InstancePerMatchingLifetimeScope(typeof(IApplicationLifetimeTag))]
internal sealed class ConcurrentGraphicSymbolLayerSettings : ConcurrentDefaultLayerSettings, IConcurrentGraphicSymbolLayerSettings
{
    public ConcurrentGraphicSymbolLayerSettings()
        : base("GraphicSymbol")
    {
    }
}
