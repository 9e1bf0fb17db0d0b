namespace Eldeza.Container
{
    /// <summary>
    ///     Создаёт компонент TReturn в новом изолированном жизненном цикле с меткой TLifetimeTag;
    ///     переданные объекты регистрируются в нём как экземпляры
    /// </summary>
    public interface IIsolatedLifetimeFactory<TLifetimeTag, out TReturn>
        where TLifetimeTag : IIsolatedLifetimeTag
    {
        IIsolatedLifetimeWrapper<TReturn> Create(params object[] objects);
    }
}
