namespace Prisarix.Data
{
    /// <summary>
    /// Запись таблицы базы данных.
    /// </summary>
    public interface IDataObject : IItemObject
    {
        /// <summary>
        /// Идентификатор записи в таблице
        /// </summary>
        int Id { get; }

        /// <summary>
        /// Отображаемый текст записи
        /// </summary>
        string Text { get; }

        /// <summary>
        /// Таблица, которой принадлежит запись
        /// </summary>
        IDataTypedSource TypedSource { get; }

        /// <summary>
        /// Возвращает хранимое значение столбца записи или null, если столбца нет.
        /// </summary>
        object? GetSqlValue(string columnName);

        /// <summary>
        /// Возвращает запись как заданный интерфейс записи.
        /// </summary>
        T As<T>() where T : class;
    }
}
