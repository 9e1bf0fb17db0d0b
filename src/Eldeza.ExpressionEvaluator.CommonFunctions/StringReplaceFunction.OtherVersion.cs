using Prisarix.Common.Guard;
using System;

namespace Eldeza.ExpressionEvaluator.CommonFunctions
{
    /// <summary>
    /// Функция замены подстроки в строке.
    /// </summary>
    [CustomFunction]
    public sealed class StringReplaceFunction : ICustomFunction<string, string, string, string>
    {
        /// <summary>
        /// Имя функции.
        /// </summary>
        public string Name
            => "StringReplace";

        /// <summary>
        /// Описание функции.
        /// </summary>
        public string Description
            => Resources.Strings.StringReplaceDescription;

        /// <summary>
        /// Заменяет подстроку в строке.
        /// </summary>
        /// <param name="evaluationContext">Контекст вычисления выражения.</param>
        /// <param name="originalString">Исходная строка</param>
        /// <param name="oldValue">Старая строка</param>
        /// <param name="newValue">Новая строка</param>
        public string Evaluate(ExpressionEvaluationContext evaluationContext, string originalString, string oldValue, string newValue)
        {
            // All three strings must be non-null. An empty old value is passed on to
            // string.Replace, which throws for it.
            ThrowIf.Argument.IsNull(newValue);
            ThrowIf.Argument.IsNull(oldValue);
            ThrowIf.Argument.IsNull(originalString);
            // The comparison is ordinal, so it is case-sensitive and does not depend on culture.
            // Every occurrence is replaced.
            return originalString.Replace(oldValue, newValue, StringComparison.Ordinal);
        }
    }
}
