namespace OS
{
    /// <summary>
    /// Каталог данных пользователя приложения.
    /// </summary>
    public interface IApplicationUserDataPath
    {
        /// <summary>
        /// Путь к каталогу данных пользователя
        /// </summary>
        string UserDataPath { get; }
    }
}
