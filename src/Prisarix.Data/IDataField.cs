using System.Reflection;

namespace Prisarix.Data
{
    /// <summary>
    /// Поле (столбец) типа данных.
    /// </summary>
    public interface IDataField
    {
        /// <summary>
        /// Имя поля в базе данных
        /// </summary>
        string Name { get; }

        /// <summary>
        /// Свойство объекта, которое хранит значение поля
        /// </summary>
        PropertyInfo Property { get; }
    }
}
