using System;
using System.Reflection;
using Prisarix.Platform.Localization;

namespace Prisarix.Reflection
{
    /// <summary>
    /// Подписи значений перечислений. Подписи берутся из атрибута <see cref="EnumAttribute"/>
    /// перечисления (пары «значение, подпись»); подпись — элемент словаря локализации или строка.
    /// </summary>
    public static class EnumManager
    {
        /// <summary>
        /// Подпись значения перечисления; без подписи — имя значения.
        /// </summary>
        public static string GetStringValue(this Enum value)
        {
            Guard.ThrowIf.Argument.IsNull(value, nameof(value));
            EnumAttribute? attribute = value.GetType().GetCustomAttribute<EnumAttribute>();
            object[] pairs = attribute?.Values ?? Array.Empty<object>();
            for (int i = 0; i + 1 < pairs.Length; i += 2)
            {
                if (Equals(pairs[i], value))
                {
                    return pairs[i + 1] switch
                    {
                        Enum key => LocalizationManager.Localize(key),
                        string text => text,
                        var other => other?.ToString() ?? value.ToString()
                    };
                }
            }
            return value.ToString();
        }
    }
}
