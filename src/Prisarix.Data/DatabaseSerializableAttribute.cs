using System;
using Prisarix.DbUtils.Attributes;

namespace Prisarix.Data
{
    /// <summary>
    /// Задаёт, как свойство объекта сохраняется вместе с записью базы.
    /// </summary>
    [AttributeUsage(AttributeTargets.Property)]
    public sealed class DatabaseSerializableAttribute : Attribute
    {
        /// <summary>
        /// Вид сохранения свойства
        /// </summary>
        public DbSerializablePropertyType PropertyType { get; set; }
    }
}
