using Eldeza.Container;
using JetBrains.Annotations;

namespace Eldeza.CadPlatform.Reactors.SelectionSetReactors
{
    /// <summary>
    /// A selection listener that lives in the lifetime scope tagged <typeparamref name="TLifetimeTag"/>.
    /// </summary>
    [PublicAPI]
    public interface ISelectionSetReactor<TLifetimeTag> : ISelectionSetReactor, ICadReactor<TLifetimeTag>
        where TLifetimeTag : INamedLifetimeTag
    {
    }
}
