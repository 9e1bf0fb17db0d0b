using System;

namespace Prisarix.Platform.Localization
{
    /// <summary>
    /// Помечает перечисление как словарь локализации: каждый элемент перечисления — ключ ресурса,
    /// а имя словаря задаёт группу ресурсов.
    /// </summary>
    [AttributeUsage(AttributeTargets.Enum)]
    public sealed class LocalizationEnumAttribute : Attribute
    {
        /// <summary>
        /// Создаёт атрибут словаря с заданным именем.
        /// </summary>
        public LocalizationEnumAttribute(string name)
        {
            this.Name = name;
        }

        /// <summary>
        /// Имя словаря локализации
        /// </summary>
        public string Name { get; }
    }
}
