using Eldeza.Container;

namespace Eldeza.Core.Container.ProjectScope
{
    /// <summary>
    /// Метка изолированного жизненного цикла поставщика данных проекта.
    /// </summary>
    public interface IDataProviderLifetimeTag : IIsolatedLifetimeTag
    {
    }
}
