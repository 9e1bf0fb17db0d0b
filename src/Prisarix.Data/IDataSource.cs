namespace Prisarix.Data
{
    /// <summary>
    /// Источник данных (база): таблицы типов данных и версия ветки базы.
    /// </summary>
    public interface IDataSource
    {
        /// <summary>
        /// Таблицы типов данных базы
        /// </summary>
        IDataTypedSourceCollection DataTypedSources { get; }

        /// <summary>
        /// Версия ветки базы; конвертеры по ней решают, нужна ли им конвертация
        /// </summary>
        int BranchVersion { get; }

        /// <summary>
        /// Начинает пакетное изменение таблиц.
        /// </summary>
        void BeginUpdateTypedSources();

        /// <summary>
        /// Завершает пакетное изменение таблиц.
        /// </summary>
        void EndUpdateTypedSources();

        /// <summary>
        /// Предлагает пользователю выбрать запись одной из таблиц заданных типов; null — пользователь отказался.
        /// </summary>
        IDataObject? UserSelect(params System.Type[] dataTypes);

        /// <summary>
        /// Предлагает пользователю выбрать запись таблицы типа <paramref name="dataType"/> из тех, что
        /// проходят <paramref name="filter"/>; <paramref name="selectedId"/> — запись, выделенная сначала
        /// (-1 — никакая); null — пользователь отказался.
        /// </summary>
        IDataObject? UserSelect(System.Type dataType, System.Func<object, bool> filter, int selectedId);
    }
}
