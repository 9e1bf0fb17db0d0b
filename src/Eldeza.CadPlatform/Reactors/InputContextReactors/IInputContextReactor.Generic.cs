using Eldeza.Container;
using JetBrains.Annotations;

namespace Eldeza.CadPlatform.Reactors.InputContextReactors
{
    /// <summary>
    /// An input context listener that lives in the lifetime scope tagged <typeparamref name="TLifetimeTag"/>.
    /// </summary>
    [PublicAPI]
    public interface IInputContextReactor<TLifetimeTag> : IInputContextReactor, ICadReactor<TLifetimeTag>
        where TLifetimeTag : INamedLifetimeTag
    {
    }
}
