/*
 * Implements the ToString expression function for Temperature. It reads the stored Kelvin amount
 * and prints it as Celsius for "c" or as Kelvin for "k", with up to three decimals.
 */
using System;

using Eldeza.ExpressionEvaluator.CommonFunctions.Resources;

using Prisarix.Common.Guards;
using Prisarix.Common.ValueObjects.Common;

using static Prisarix.Common.InternationalSystemOfUnits.Access.ValueObjectsAccess;

namespace Eldeza.ExpressionEvaluator.CommonFunctions
{
    /// <summary>
    /// Функция преобразования температуры в строку.
    /// </summary>
    [CustomFunction]
    public sealed class ToStringFunctionForTemperature : ICustomFunction<Temperature, String, String>
    {
        /// <inheritdoc />
        public String Name => "ToString";

        /// <inheritdoc />
        public String Description => Strings.ToStringWithParameterDescription("c, k");

        /// <summary>
        /// Возвращает строковое представление температуры.
        /// </summary>
        /// <param name="evaluationContext">Контекст вычисления выражения.</param>
        /// <param name="value">Температура.</param>
        /// <param name="dimension">Единица измерения.</param>
        public String Evaluate(
            ExpressionEvaluationContext evaluationContext,
            Temperature value,
            String dimension)
        {
            // A null unit fails here rather than falling through both comparisons to the dimension
            // error.
            Guard.ThrowIf.Argument.IsNull(dimension, nameof(dimension));
            // Comparisons ignore case, so "C" and "K" work too. The two texts differ, so the order
            // of the checks does not change the result.
            if (String.Equals(dimension, "c", StringComparison.OrdinalIgnoreCase))
                return Kelvin.ValueInCelsius(value.Kelvin).ToString("0.###;-0.###;0");
            // Both branches start from the same Kelvin amount and differ only in which accessor
            // method converts it.
            if (String.Equals(dimension, "k", StringComparison.OrdinalIgnoreCase))
                return Kelvin.ValueInKelvin(value.Kelvin).ToString("0.###;-0.###;0");
            // Any unit other than c or k, such as "f", is refused with the type and the given
            // text.
            throw new ArgumentException($"Incorrect dimension for {typeof(Temperature)} - {dimension}");
        }
    }
}
