using System;

namespace Prisarix.Platform.Localization
{
    /// <summary>
    /// Значение ресурса для языка по умолчанию, которое получает элемент словаря локализации.
    /// </summary>
    [AttributeUsage(AttributeTargets.Field)]
    public sealed class DefaultLocalizeValueAttribute : Attribute
    {
        /// <summary>
        /// Создаёт атрибут со значением по умолчанию.
        /// </summary>
        public DefaultLocalizeValueAttribute(string value)
        {
            this.Value = value;
        }

        /// <summary>
        /// Текст ресурса для языка по умолчанию
        /// </summary>
        public string Value { get; }
    }
}
