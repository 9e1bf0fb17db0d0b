using System;

namespace Prisarix.CAE.Db.Eldeza.Attributes
{
    /// <summary>
    /// Связывает поле записи со свойством изделия Eldeza, которое заполняет заданный установщик свойства.
    /// </summary>
    [AttributeUsage(AttributeTargets.Property, AllowMultiple = true)]
    public sealed class EldezaPropertyAttribute : Attribute
    {
        /// <summary>
        /// Создаёт атрибут.
        /// </summary>
        public EldezaPropertyAttribute(Type setterType, bool readOnly = true)
        {
            this.SetterType = setterType;
            this.ReadOnly = readOnly;
        }

        /// <summary>
        /// Тип установщика свойства изделия
        /// </summary>
        public Type SetterType { get; }

        /// <summary>
        /// Только ли для чтения свойство изделия
        /// </summary>
        public bool ReadOnly { get; }
    }
}
