using Eldeza.ExpressionEvaluator.CommonFunctions.Resources;

using Prisarix.Common.ValueObjects.Common;

namespace Eldeza.ExpressionEvaluator.CommonFunctions
{
    /// <summary>
    /// Функция преобразования трехмерного вектора в строку.
    /// </summary>
    [CustomFunction]
    public sealed class ToStringFunctionForVector3 : ICustomFunction<Vector3, string>
    {
        /// <inheritdoc />
        public string Name => "ToString";

        /// <inheritdoc />
        public string Description => Strings.ToStringDescription;

        /// <summary>
        /// Возвращает строковое представление трехмерного вектора.
        /// </summary>
        /// <param name="evaluationContext">Контекст вычисления выражения.</param>
        /// <param name="value">Трехмерный вектор.</param>
        public string Evaluate(
            ExpressionEvaluationContext evaluationContext,
            Vector3 value)
        {
            // Each axis uses the same three-decimal format as the other types. For example,
            // (1.23456, 0, -0.0001) prints as "X: 1.235, Y: 0, Z: 0".
            return $"X: {value.X.ToString("0.###;-0.###;0")}, Y: {value.Y.ToString("0.###;-0.###;0")}, Z: {value.Z.ToString("0.###;-0.###;0")}";
        }
    }
}
