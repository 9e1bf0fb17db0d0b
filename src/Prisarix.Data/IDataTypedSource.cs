using System;

namespace Prisarix.Data
{
    /// <summary>
    /// Таблица записей одного типа данных.
    /// </summary>
    public interface IDataTypedSource : IDataSourceProvider
    {
        /// <summary>
        /// Имя таблицы (имя типа данных)
        /// </summary>
        string Name { get; }

        /// <summary>
        /// Тип записей таблицы
        /// </summary>
        Type DataType { get; }

        /// <summary>
        /// Записи таблицы
        /// </summary>
        IDataObjectCollection DataObjects { get; }

        /// <summary>
        /// Добавляет в таблицу новую запись со значениями полей по умолчанию.
        /// </summary>
        IDataObject AddNewDataObject();

        /// <summary>
        /// Запись таблицы с заданным идентификатором или null.
        /// </summary>
        IDataObject? GetDataObject(int id);

        /// <summary>
        /// Удаляет из всех записей таблицы столбец с заданным именем.
        /// </summary>
        void RemoveSqlColumn(string columnName);
    }
}
