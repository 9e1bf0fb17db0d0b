using System;

namespace Prisarix.Data
{
    /// <summary>
    /// Имя поля сортировки в прежней версии базы данных, из которого читается значение при загрузке.
    /// </summary>
    [AttributeUsage(AttributeTargets.Property)]
    public sealed class DataOldDbSortFieldNameAttribute : Attribute
    {
        /// <summary>
        /// Создаёт атрибут.
        /// </summary>
        public DataOldDbSortFieldNameAttribute(string name)
        {
            this.Name = name;
        }

        /// <summary>
        /// Прежнее имя поля
        /// </summary>
        public string Name { get; }
    }
}
