using System;

namespace Prisarix.Kit.Reflection
{
    /// <summary>
    /// Задаёт форматирование значения свойства в окне свойств.
    /// </summary>
    [AttributeUsage(AttributeTargets.Property)]
    public sealed class PropertyMaskAttribute : Attribute
    {
        /// <summary>
        /// Создаёт атрибут с типом форматирования.
        /// </summary>
        public PropertyMaskAttribute(Type maskProviderType)
        {
            this.MaskProviderType = maskProviderType;
        }

        /// <summary>
        /// Тип форматирования значения
        /// </summary>
        public Type MaskProviderType { get; }
    }
}
