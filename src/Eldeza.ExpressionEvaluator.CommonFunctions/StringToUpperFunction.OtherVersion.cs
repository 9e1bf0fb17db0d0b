using Prisarix.Common.Guard;

namespace Eldeza.ExpressionEvaluator.CommonFunctions
{
    /// <summary>
    /// Функция перевода строки в верхний регистр.
    /// </summary>
    [CustomFunction]
    public sealed class StringToUpperFunction : ICustomFunction<string, string>
    {
        /// <summary>
        /// Имя функции.
        /// </summary>
        public string Name
            => "ToUpper";

        /// <summary>
        /// Описание функции.
        /// </summary>
        public string Description
            => Resources.Strings.StringToUpperDescription;

        /// <summary>
        /// Функция перевода строки в верхний регистр.
        /// </summary>
        /// <param name="evaluationContext">Контекст вычисления выражения.</param>
        /// <param name="value">Строка вычисления выражения.</param>
        public string Evaluate(ExpressionEvaluationContext evaluationContext, string value)
        {
            // A null string is rejected up front, so the call below always has an instance.
            ThrowIf.Argument.IsNull(value);

            // The current culture is used implicitly, so results for some letters depend on the
            // culture of the thread running the evaluation.
            return value.ToUpper();
        }
    }
}
