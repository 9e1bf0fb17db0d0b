using Eldeza.Container;
using JetBrains.Annotations;

namespace Eldeza.CadPlatform.Reactors.InputPointMonitors
{
    /// <summary>
    /// An input point monitor that lives in the lifetime scope tagged <typeparamref name="TLifetimeTag"/>.
    /// </summary>
    [PublicAPI]
    public interface IInputPointMonitor<TLifetimeTag> : IInputPointMonitor, ICadReactor<TLifetimeTag>
        where TLifetimeTag : INamedLifetimeTag
    {
    }
}
