using Eldeza.Container;
using JetBrains.Annotations;

namespace Eldeza.CadPlatform.Reactors.EditorReactors
{
    /// <summary>
    /// An editor listener that lives in the lifetime scope tagged <typeparamref name="TLifetimeTag"/>.
    /// </summary>
    [PublicAPI]
    public interface IEditorReactor<TLifetimeTag> : IEditorReactor, ICadReactor<TLifetimeTag>
        where TLifetimeTag : INamedLifetimeTag
    {
    }
}
