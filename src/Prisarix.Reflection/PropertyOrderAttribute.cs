using System;

namespace Prisarix.Reflection
{
    /// <summary>
    /// Порядок свойства в окне свойств (по возрастанию).
    /// </summary>
    [AttributeUsage(AttributeTargets.Property)]
    public sealed class PropertyOrderAttribute : Attribute
    {
        /// <summary>
        /// Создаёт атрибут.
        /// </summary>
        public PropertyOrderAttribute(int order)
        {
            this.Order = order;
        }

        /// <summary>
        /// Порядковый номер
        /// </summary>
        public int Order { get; }
    }
}
