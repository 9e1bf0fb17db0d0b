using Eldeza.Container;

namespace Eldeza.Core.Container.LifetimeScopes
{
    /// <summary>
    /// Метка жизненного цикла проекта: одна область на каждый открытый проект.
    /// </summary>
    public interface IProjectLifetimeTag : INamedLifetimeTag;
}
