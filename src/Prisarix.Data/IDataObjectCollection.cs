using System.Collections.Generic;

namespace Prisarix.Data
{
    /// <summary>
    /// Записи таблицы типа данных.
    /// </summary>
    public interface IDataObjectCollection : IEnumerable<IDataObject>
    {
        /// <summary>
        /// Число записей
        /// </summary>
        int Count { get; }
    }
}
