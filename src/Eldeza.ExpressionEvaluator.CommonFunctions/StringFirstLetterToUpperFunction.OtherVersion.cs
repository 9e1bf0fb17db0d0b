using Prisarix.Common.Guard;
using System;
using System.Globalization;

namespace Eldeza.ExpressionEvaluator.CommonFunctions
{
    /// <summary>
    /// Функция переведения первой буквы строки в верхний регистр.
    /// </summary>
    [CustomFunction]
    public sealed class StringFirstLetterToUpperFunction : ICustomFunction<string, string>
    {
        /// <summary>
        /// Имя функции.
        /// </summary>
        public string Name
            => "FirstLetterToUpper";

        /// <summary>
        /// Описание функции.
        /// </summary>
        public string Description
            => Resources.Strings.StringFirstLetterToUpperDescription;

        /// <summary>
        /// Функция переведения первой буквы строки в верхний регистр.
        /// </summary>
        /// <param name="evaluationContext">Контекст вычисления выражения.</param>
        /// <param name="value">Строка вычисления выражения.</param>
        public string Evaluate(ExpressionEvaluationContext evaluationContext, string value)
        {
            // Only a null string is rejected. An empty string is returned as is, because it has no
            // first character to change.
            ThrowIf.Argument.IsNull(value);

            // Only the first UTF-16 character is upper-cased, using the current culture, so the
            // result may differ between cultures. The rest of the string is kept unchanged.
            return value.Length == 0
                ? value
                : String.Concat(value[0].ToString().ToUpper(CultureInfo.CurrentCulture), value.AsSpan(1));
        }
    }
}
