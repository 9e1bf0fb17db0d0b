using System;

namespace Prisarix.Data
{
    /// <summary>
    /// Связывает класс-ссылку спецификации с типом данных базы, на запись которого он ссылается.
    /// </summary>
    [AttributeUsage(AttributeTargets.Class)]
    public sealed class DbMapTypeAttribute : Attribute
    {
        /// <summary>
        /// Создаёт атрибут.
        /// </summary>
        public DbMapTypeAttribute(Type type)
        {
            this.DbType = type;
        }

        /// <summary>
        /// Тип данных базы
        /// </summary>
        public Type DbType { get; }
    }
}
