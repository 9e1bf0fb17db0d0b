using System;

namespace Eldeza.Localization
{
    /// <summary>
    /// Ключ локализованного имени члена перечисления
    /// </summary>
    [AttributeUsage(AttributeTargets.Field, Inherited = false)]
    public sealed class LocalizeEnumMemberAttribute : Attribute
    {
        /// <summary>
        /// Задаёт ключ и способ локализации
        /// </summary>
        /// <param name="localizeName">ключ в ресурсах перечисления</param>
        /// <param name="mode">способ локализации</param>
        public LocalizeEnumMemberAttribute(string localizeName, LocalizeMode mode = LocalizeMode.Default)
        {
            Guard.ThrowIf.Argument.IsNull(localizeName, nameof(localizeName));

            LocalizeName = localizeName;
            Mode = mode;
        }

        /// <summary>
        /// Ключ в ресурсах перечисления
        /// </summary>
        public string LocalizeName { get; }

        /// <summary>
        /// Способ локализации
        /// </summary>
        public LocalizeMode Mode { get; }
    }
}
