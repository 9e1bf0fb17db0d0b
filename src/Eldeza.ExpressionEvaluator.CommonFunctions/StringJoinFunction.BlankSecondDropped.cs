using Prisarix.Common.Guard;

namespace Eldeza.ExpressionEvaluator.CommonFunctions
{
    /// <summary>
    /// Функция соединения двух строк.
    /// </summary>
    [CustomFunction]
    public sealed class StringJoinFunction : ICustomFunction<string, string, string>
    {
        /// <summary>
        /// Имя функции.
        /// </summary>
        public string Name
            => "StringJoin";

        /// <summary>
        /// Описание функции.
        /// </summary>
        public string Description
            => Resources.Strings.StringJoinDescription;

        /// <summary>
        /// Функция соединения двух строк.
        /// </summary>
        /// <param name="evaluationContext">Контекст вычисления выражения.</param>
        /// <param name="firstString">Первая строка значения.</param>
        /// <param name="secondString">Вторая строка значения.</param>
        public string Evaluate(ExpressionEvaluationContext evaluationContext, string firstString, string secondString)
        {
            // Null strings are rejected, whereas empty or whitespace strings are accepted and
            // treated as absent.
            ThrowIf.Argument.IsNull(firstString);
            ThrowIf.Argument.IsNull(secondString);

            // A blank part is dropped so that no stray space is produced. If both parts are blank,
            // the second string is returned as it is.
            if (string.IsNullOrWhiteSpace(firstString))
            {
                return secondString;
            }
            else if (string.IsNullOrWhiteSpace(secondString))
            {
                return firstString;
            }

            // Both parts are kept untrimmed, with exactly one space between them. For example, "a"
            // and "b" give "a b".
            return firstString + " " + secondString;
        }
    }
}
