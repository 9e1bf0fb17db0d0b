/*
 * Offers the ToString expression function for a Kilogram mass. It hands the requested unit text to
 * ValueObjectsToDoubleHelper for conversion and prints the result with at most three decimals.
 */
using Eldeza.ExpressionEvaluator.CommonFunctions.Resources;

using Prisarix.Common.Guards;
using Prisarix.Common.InternationalSystemOfUnits;

namespace Eldeza.ExpressionEvaluator.CommonFunctions
{
    /// <summary>
    /// Функция преобразования массы в строку.
    /// </summary>
    [CustomFunction]
    public sealed class ToStringFunctionForKilogram : ICustomFunction<Kilogram, string, string>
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
            Kilogram value,
            string dimension)
        {
            // Rejects a null unit before the helper sees it.
            Guard.ThrowIf.Argument.IsNull(dimension, nameof(dimension));
            // The helper decides which unit texts convert, so the "g, kg" list in Description has
            // to match what it accepts.
            if (ValueObjectsToDoubleHelper.TryEvaluate(value, dimension, out var result))
            {
                // Trailing zeros are dropped: 0.12345 prints as 0.123 and 2.0 as 2, using the
                // current culture's decimal separator.
                return result.ToString("0.###;-0.###;0");
            }
            // Reached whenever the helper reports failure for the given unit.
            throw new System.ArgumentException($"Incorrect dimension for {typeof(Kilogram)} - {dimension}");
        }
    }
}
