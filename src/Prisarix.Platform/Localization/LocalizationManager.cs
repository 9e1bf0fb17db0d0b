using System;
using System.Collections.Concurrent;
using System.Reflection;

namespace Prisarix.Platform.Localization
{
    /// <summary>
    /// Выдаёт текст элемента словаря локализации. Словари — перечисления с атрибутом
    /// <see cref="LocalizationEnumAttribute"/>; текстом элемента служит его
    /// <see cref="DefaultLocalizeValueAttribute"/>, а при его отсутствии — имя элемента.
    /// </summary>
    public static class LocalizationManager
    {
        /// <summary>
        /// Уже найденные тексты элементов словарей
        /// </summary>
        private static readonly ConcurrentDictionary<Enum, string> Texts = new();

        /// <summary>
        /// Возвращает локализованный текст элемента словаря.
        /// </summary>
        public static string Localize(Enum key)
        {
            Guard.ThrowIf.Argument.IsNull(key, nameof(key));
            return Texts.GetOrAdd(key, static k => FindText(k));
        }

        /// <summary>
        /// Ищет текст элемента по атрибуту значения по умолчанию.
        /// </summary>
        private static string FindText(Enum key)
        {
            string name = key.ToString();
            FieldInfo? field = key.GetType().GetField(name, BindingFlags.Public | BindingFlags.Static);
            DefaultLocalizeValueAttribute? attribute = field?.GetCustomAttribute<DefaultLocalizeValueAttribute>();
            return attribute?.Value ?? name;
        }
    }
}
