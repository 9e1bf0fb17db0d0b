using Eldeza.Container;
using JetBrains.Annotations;

namespace Eldeza.CadPlatform.Reactors.ViewReactors
{
    /// <summary>
    /// A view listener that lives in the lifetime scope tagged <typeparamref name="TLifetimeTag"/>.
    /// </summary>
    [PublicAPI]
    public interface IViewReactor<TLifetimeTag> : IViewReactor, ICadReactor<TLifetimeTag>
        where TLifetimeTag : INamedLifetimeTag
    {
    }
}
