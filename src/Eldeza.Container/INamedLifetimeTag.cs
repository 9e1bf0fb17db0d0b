namespace Eldeza.Container
{
    /// <summary>
    ///     Метка именованного жизненного цикла: вложенная область, создаваемая по наследнику этой метки
    /// </summary>
    public interface INamedLifetimeTag : ILifetimeTag
    {
    }
}
