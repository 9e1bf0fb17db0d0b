using Eldeza.Container;

namespace Eldeza.Core.Container.LifetimeScopes
{
    /// <summary>
    /// Метка жизненного цикла сессии слияния: вложенная область проекта на время одного слияния.
    /// </summary>
    public interface IMergeSessionLifetimeTag : INamedLifetimeTag;
}
