using Eldeza.Container;

namespace Eldeza.Core.Container.LifetimeScopes
{
    /// <summary>
    /// Метка короткого жизненного цикла одного вызова DllMain (инициализация и деинициализация
    /// реакторов приложения); создаётся внутри цикла приложения.
    /// </summary>
    public interface IDllMainLifetimeTag : INamedLifetimeTag;
}
