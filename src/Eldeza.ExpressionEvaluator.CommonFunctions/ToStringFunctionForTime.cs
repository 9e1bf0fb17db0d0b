/*
 * Provides the ToString expression function for Time. It prints the value in seconds when the unit
 * text is "s" and throws for any other unit.
 */
using System;

using Eldeza.ExpressionEvaluator.CommonFunctions.Resources;

using Prisarix.Common.Guards;
using Prisarix.Common.ValueObjects.Common;

using static Prisarix.Common.InternationalSystemOfUnits.Access.ValueObjectsAccess;

namespace Eldeza.ExpressionEvaluator.CommonFunctions
{
    /// <summary>
    /// Функция преобразования времени в строку.
    /// </summary>
    [CustomFunction]
    public sealed class ToStringFunctionForTime : ICustomFunction<Time, String, String>
    {
        /// <inheritdoc />
        public String Name => "ToString";

        /// <inheritdoc />
        public String Description => Strings.ToStringWithParameterDescription("s");

        /// <summary>
        /// Возвращает строковое представление времени.
        /// </summary>
        /// <param name="evaluationContext">Контекст вычисления выражения.</param>
        /// <param name="value">Время.</param>
        /// <param name="dimension">Единица измерения времени.</param>
        public String Evaluate(
            ExpressionEvaluationContext evaluationContext,
            Time value,
            String dimension)
        {
            // Rejects a null unit before the comparison.
            Guard.ThrowIf.Argument.IsNull(dimension, nameof(dimension));
            // The ordinal case-insensitive comparison accepts "s" or "S". Formatting keeps at most
            // three decimals, so 90.0005 prints as 90.001 and 60.0 as 60.
            if (String.Equals(dimension, "s", StringComparison.OrdinalIgnoreCase))
                return Second.ValueInSecond(value.Second).ToString("0.###;-0.###;0");
            // Other texts such as "min" or "h" are not supported here and end in this exception.
            throw new ArgumentException($"Incorrect dimension for {typeof(Time)} - {dimension}");
        }
    }
}
