using Eldeza.CadPlatform.Reactors;
using Eldeza.Container;

namespace Eldeza.CadPlatform.Implementation.Reactors.MouseClickedReactor;

/// <summary>
/// A mouse click listener that lives in the lifetime scope tagged <typeparamref name="TLifetimeTag"/>.
/// </summary>
public interface IMouseClickReactor<TLifetimeTag> : IMouseClickReactor, ICadReactor<TLifetimeTag>
    where TLifetimeTag : INamedLifetimeTag
{
}
