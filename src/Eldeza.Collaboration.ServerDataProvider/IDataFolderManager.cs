namespace Eldeza.Collaboration.ServerDataProvider
{
    /// <summary>
    ///     Обслуживает папку входных данных сервера, где хранятся совместные проекты
    /// </summary>
    public interface IDataFolderManager
    {
        /// <summary>
        ///     Полный путь к папке данных
        /// </summary>
        string DataFolderPath { get; }
    }
}
