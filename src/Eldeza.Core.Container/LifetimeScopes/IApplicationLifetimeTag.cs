using Eldeza.Container;

namespace Eldeza.Core.Container.LifetimeScopes
{
    /// <summary>
    /// Метка жизненного цикла приложения: одна область на всё время работы программы.
    /// </summary>
    public interface IApplicationLifetimeTag : INamedLifetimeTag
    {
    }
}
