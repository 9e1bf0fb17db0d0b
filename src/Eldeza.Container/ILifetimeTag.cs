namespace Eldeza.Container
{
    /// <summary>
    ///     Метка жизненного цикла: тип-метка, которым помечаются регистрации и области жизни контейнера
    /// </summary>
    public interface ILifetimeTag
    {
    }
}
