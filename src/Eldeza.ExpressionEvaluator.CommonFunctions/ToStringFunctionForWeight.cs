/*
 * Gives the ToString expression function for Weight. It unwraps the Kilogram amount, converts it
 * with ValueObjectsToDoubleHelper to the requested unit and prints at most three decimals.
 */
using Eldeza.ExpressionEvaluator.CommonFunctions.Resources;

using Prisarix.Common.Guards;
using Prisarix.Common.ValueObjects.Common;

namespace Eldeza.ExpressionEvaluator.CommonFunctions
{
    /// <summary>
    /// Функция преобразования массы в строку.
    /// </summary>
    [CustomFunction]
    public sealed class ToStringFunctionForWeight : ICustomFunction<Weight, string, string>
    {
        /// <inheritdoc />
        public string Name => "ToString";

        /// <inheritdoc />
        public string Description => Strings.ToStringWithParameterDescription("g, kg");

        /// <summary>
        /// Возвращает строковое представление массы.
        /// </summary>
        /// <param name="evaluationContext">Контекст вычисления выражения.</param>
        /// <param name="value">Масса.</param>
        /// <param name="dimension">Единицы измерения массы.</param>
        public string Evaluate(
            ExpressionEvaluationContext evaluationContext,
            Weight value,
            string dimension)
        {
            // The Weight itself is guarded because its Kilogram property is read below.
            Guard.ThrowIf.Argument.IsNull(value, nameof(value));
            Guard.ThrowIf.Argument.IsNull(dimension, nameof(dimension));
            // Uses the same helper as the Kilogram function, so both functions accept exactly the
            // same unit texts.
            if (ValueObjectsToDoubleHelper.TryEvaluate(value.Kilogram, dimension, out var result))
            {
                // Trailing zeros are dropped, so 1.250 prints as 1.25, and a negative result
                // rounding to zero prints as 0.
                return result.ToString("0.###;-0.###;0");
            }
            // Reached whenever the helper cannot convert to the given unit.
            throw new System.ArgumentException($"Incorrect dimension for {typeof(Weight)} - {dimension}");
        }
    }
}
