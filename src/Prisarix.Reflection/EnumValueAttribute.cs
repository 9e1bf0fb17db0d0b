using System;

namespace Prisarix.Reflection
{
    /// <summary>
    /// Подпись значения перечисления (элемент словаря локализации).
    /// </summary>
    [AttributeUsage(AttributeTargets.Field)]
    public sealed class EnumValueAttribute : Attribute
    {
        /// <summary>
        /// Создаёт атрибут.
        /// </summary>
        public EnumValueAttribute(object text)
        {
            this.Text = text;
        }

        /// <summary>
        /// Подпись значения
        /// </summary>
        public object Text { get; }
    }
}
