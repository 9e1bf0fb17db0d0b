using System;

namespace Prisarix.Kit.Reflection
{
    /// <summary>
    /// Задаёт правило видимости свойства: тип IFilterPropertyProvider, создаваемый по объекту-владельцу.
    /// </summary>
    [AttributeUsage(AttributeTargets.Property)]
    public sealed class DynamicPropertyFilterAttribute : Attribute
    {
        /// <summary>
        /// Создаёт атрибут.
        /// </summary>
        public DynamicPropertyFilterAttribute(Type filterType)
        {
            this.FilterType = filterType;
        }

        /// <summary>
        /// Тип правила видимости
        /// </summary>
        public Type FilterType { get; }
    }
}
