using Eldeza.Core.Container.Attributes;
using Eldeza.Core.Container.LifetimeScopes;

namespace Eldeza.LayersSettings.DataModel.LayerSettings;

/// <summary>
/// The layer of the leaders: named "Leader" in both kinds of view, with the default parameters.
/// </summary>
[InstancePerMatchingLifetimeScope(typeof(IApplicationLifetimeTag))]
internal sealed class ConcurrentLeaderLayerSettings : ConcurrentDefaultLayerSettings, IConcurrentLeaderLayerSettings
{
    public ConcurrentLeaderLayerSettings()
        : base("Leader")
    {
    }
}
