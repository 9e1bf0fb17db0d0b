using System;

namespace Prisarix.Data
{
    /// <summary>
    /// Прежнее имя поля в старой версии базы данных, из которого конвертер читает значение.
    /// </summary>
    [AttributeUsage(AttributeTargets.Property)]
    public abstract class DataOldFieldNameAttributeBase : Attribute
    {
        /// <summary>
        /// Создаёт атрибут с прежним именем поля.
        /// </summary>
        protected DataOldFieldNameAttributeBase(string oldName)
        {
            this.OldName = oldName;
        }

        /// <summary>
        /// Прежнее имя поля
        /// </summary>
        public string OldName { get; }
    }
}
