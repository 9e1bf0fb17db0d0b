using System.Collections.Generic;
using System.Text;

namespace Prisarix.Common.StringFormatUtils
{
    /// <summary>
    /// Помощь со строками формата, в которых аргументы названы по имени: "{name}"
    /// </summary>
    public static class StringFormatUtils
    {
        /// <summary>
        /// Заменяет имена аргументов в строке формата их номерами, чтобы строку можно было отдать
        /// в string.Format: "Значение {itemName}" при { itemName: 0 } даёт "Значение {0}".
        /// Формат и выравнивание после имени ("{value:F2}", "{value,8}") сохраняются; двойные
        /// фигурные скобки остаются как есть; номер ("{0}") остаётся номером; имя, которого нет в
        /// словаре, - ошибка формата.
        /// </summary>
        /// <param name="format">строка формата с именованными аргументами</param>
        /// <param name="argumentIndexes">номер каждого аргумента по имени</param>
        /// <returns>строка формата с номерами аргументов</returns>
        public static string ReplaceNamedArgumentsByDigits(string format, IReadOnlyDictionary<string, int> argumentIndexes)
        {
            Guard.ThrowIf.Argument.IsNull(format, nameof(format));
            Guard.ThrowIf.Argument.IsNull(argumentIndexes, nameof(argumentIndexes));

            var result = new StringBuilder(format.Length);
            var i = 0;
            while (i < format.Length)
            {
                var c = format[i];
                if ((c == '{' || c == '}') && i + 1 < format.Length && format[i + 1] == c)
                {
                    result.Append(c, 2);
                    i += 2;
                    continue;
                }

                if (c != '{')
                {
                    result.Append(c);
                    i++;
                    continue;
                }

                var nameEnd = i + 1;
                while (nameEnd < format.Length && format[nameEnd] != '}' && format[nameEnd] != ':' && format[nameEnd] != ',')
                {
                    nameEnd++;
                }

                var name = format.Substring(i + 1, nameEnd - i - 1).Trim();
                if (!argumentIndexes.TryGetValue(name, out var index) && !int.TryParse(name, out index))
                {
                    throw new System.FormatException($"Argument '{name}' of format \"{format}\" has no index");
                }

                result.Append('{').Append(index);
                i = nameEnd;
            }

            return result.ToString();
        }
    }
}
