using System;

namespace Prisarix.Platform.Localization
{
    /// <summary>
    /// Расширения для получения текста элементов словарей локализации.
    /// </summary>
    public static class LocalizationManagerExtension
    {
        /// <summary>
        /// Возвращает локализованный текст элемента словаря.
        /// </summary>
        public static string GetLocalizedString<T>(this T key) where T : struct, Enum
        {
            return LocalizationManager.Localize(key);
        }
    }
}
