using Eldeza.Core.Container.Attributes;
using Eldeza.Core.Container.LifetimeScopes;

namespace Eldeza.LayersSettings.DataModel.LayerSettings;

/// <summary>
/// The CAD host's layer "0" in both kinds of view, with the default parameters.
/// </summary>
[InstancePerMatchingLifetimeScope(typeof(IApplicationLifetimeTag))]
internal sealed class ConcurrentLayer0Settings : ConcurrentDefaultLayerSettings, IConcurrentLayer0Settings
{
    public ConcurrentLayer0Settings()
        : base("0")
    {
    }
}
