using System;

namespace Eldeza.Localization
{
    /// <summary>
    /// Задаёт ресурсы, из которых берутся локализованные имена перечисления и его членов
    /// </summary>
    [AttributeUsage(AttributeTargets.Enum, Inherited = false)]
    public sealed class LocalizeEnumAttribute : Attribute
    {
        /// <summary>
        /// Задаёт ресурсы и ключ имени перечисления
        /// </summary>
        /// <param name="resourceManagerType">класс ресурсов</param>
        /// <param name="localizeName">ключ локализованного имени перечисления</param>
        public LocalizeEnumAttribute(Type resourceManagerType, string localizeName)
        {
            Guard.ThrowIf.Argument.IsNull(resourceManagerType, nameof(resourceManagerType));
            Guard.ThrowIf.Argument.IsNull(localizeName, nameof(localizeName));

            ResourceManagerType = resourceManagerType;
            LocalizeName = localizeName;
        }

        /// <summary>
        /// Класс ресурсов
        /// </summary>
        public Type ResourceManagerType { get; }

        /// <summary>
        /// Ключ локализованного имени перечисления
        /// </summary>
        public string LocalizeName { get; }
    }
}
