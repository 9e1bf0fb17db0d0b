using System;
using System.Collections.Generic;

namespace Prisarix.Data
{
    /// <summary>
    /// Таблицы типов данных источника, доступные по типу записи.
    /// </summary>
    public interface IDataTypedSourceCollection : IEnumerable<IDataTypedSource>
    {
        /// <summary>
        /// Таблица записей заданного типа
        /// </summary>
        IDataTypedSource this[Type dataType] { get; }

        /// <summary>
        /// Таблица с заданным именем или null, если такой нет
        /// </summary>
        IDataTypedSource? this[string name] { get; }
    }
}
