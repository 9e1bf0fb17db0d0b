namespace Eldeza.Collaboration.ServerDataProvider
{
    /// <summary>
    ///     Поставляет совместные проекты, хранящиеся на сервере; потокобезопасен
    /// </summary>
    public interface IConcurrentProjectsProvider
    {
    }
}
