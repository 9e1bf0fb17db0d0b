using System;
using System.IO;
using Microsoft.Extensions.Configuration;

namespace Eldeza.Collaboration.ServerDataProvider
{
    /// <summary>
    ///     Обслуживает папку входных данных сервера. Папка берётся из настройки
    ///     <see cref="DataFolderSettingName"/>; относительный путь отсчитывается от папки сервера.
    ///     Пока менеджер жив, он держит открытым файл блокировки в папке, чтобы второй сервер
    ///     не взял ту же папку.
    /// </summary>
    public sealed class DataFolderManager : IDataFolderManager, IDisposable
    {
        #region Constants

        /// <summary>
        ///     Имя настройки с путём к папке данных
        /// </summary>
        public const string DataFolderSettingName = "DataFolder";

        /// <summary>
        ///     Имя файла блокировки в папке данных
        /// </summary>
        public const string LockFileName = ".lock";

        #endregion

        #region Constructors

        /// <summary>
        ///     Проверяет папку данных из настроек, создаёт её при отсутствии и занимает её
        /// </summary>
        /// <param name="configuration">конфигурация</param>
        /// <exception cref="DataFolderException">папка не задана, не создаётся или занята другим сервером</exception>
        public DataFolderManager(IConfiguration configuration)
        {
            Guard.ThrowIf.Argument.IsNull(configuration, nameof(configuration));

            var setting = configuration[DataFolderSettingName];
            if (string.IsNullOrWhiteSpace(setting))
            {
                throw new DataFolderException($"The data folder is not set ({DataFolderSettingName})");
            }

            try
            {
                DataFolderPath = Path.GetFullPath(setting, AppContext.BaseDirectory);
                Directory.CreateDirectory(DataFolderPath);
            }
            catch (Exception ex) when (ex is IOException or UnauthorizedAccessException or ArgumentException or NotSupportedException)
            {
                throw new DataFolderException($"The data folder '{setting}' cannot be used: {ex.Message}", ex);
            }

            try
            {
                _lockFile = new FileStream(
                    Path.Combine(DataFolderPath, LockFileName),
                    FileMode.OpenOrCreate,
                    FileAccess.ReadWrite,
                    FileShare.None,
                    1,
                    FileOptions.DeleteOnClose);
            }
            catch (Exception ex) when (ex is IOException or UnauthorizedAccessException)
            {
                throw new DataFolderException($"The data folder '{DataFolderPath}' is used by another server", ex);
            }
        }

        #endregion

        #region Properties

        /// <summary>
        ///     Полный путь к папке данных
        /// </summary>
        public string DataFolderPath { get; }

        #endregion

        #region Methods

        /// <summary>
        ///     Освобождает папку данных
        /// </summary>
        public void Dispose()
        {
            _lockFile.Dispose();
        }

        #endregion

        #region Fields

        private readonly FileStream _lockFile;

        #endregion
    }
}
