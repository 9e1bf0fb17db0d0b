using Eldeza.ExpressionEvaluator.CommonFunctions.Resources;

namespace Eldeza.ExpressionEvaluator.CommonFunctions
{
    /// <summary>
    /// Функция преобразования целого числа в строку.
    /// </summary>
    [CustomFunction]
    public sealed class ToStringFunctionForUint : ICustomFunction<uint, string>
    {
        /// <inheritdoc />
        public string Name => "ToString";

        /// <inheritdoc />
        public string Description => Strings.ToStringDescription;

        /// <summary>
        /// Возвращает строковое представление числа.
        /// </summary>
        /// <param name="evaluationContext">Контекст вычисления выражения.</param>
        /// <param name="value">Число.</param>
        public string Evaluate(ExpressionEvaluationContext evaluationContext, uint value)
        {
            // This uses the current culture's default formatting. Unlike the measured types, it
            // applies no decimal trimming.
            return value.ToString();
        }
    }
}
