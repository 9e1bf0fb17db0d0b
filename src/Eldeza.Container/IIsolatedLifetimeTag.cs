namespace Eldeza.Container
{
    /// <summary>
    ///     Метка изолированного жизненного цикла: область со своим собственным контейнером
    /// </summary>
    public interface IIsolatedLifetimeTag : ILifetimeTag
    {
    }
}
