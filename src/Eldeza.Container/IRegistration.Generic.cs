namespace Eldeza.Container
{
    /// <summary>
    ///     Регистрация компонента в областях жизни с меткой <typeparamref name="TLifetimeTag"/>
    /// </summary>
    /// <typeparam name="TLifetimeTag">метка жизненного цикла</typeparam>
    public interface IRegistration<out TLifetimeTag> : IRegistration
        where TLifetimeTag : ILifetimeTag
    {
    }
}
