/*
 * Provides the ToString expression function for electrical resistance. It prints the value in ohms
 * only for the unit text "ohm".
 */
using System;

using Eldeza.ExpressionEvaluator.CommonFunctions.Resources;

using Prisarix.Common.Guards;
using Prisarix.Common.ValueObjects.Electricity;

using static Prisarix.Common.InternationalSystemOfUnits.Access.ValueObjectsAccess;

namespace Eldeza.ExpressionEvaluator.CommonFunctions
{
    /// <summary>
    /// Функция преобразования сопротивления в строку.
    /// </summary>
    [CustomFunction]
    public sealed class ToStringFunctionForResistance : ICustomFunction<Resistance, string, string>
    {
        /// <inheritdoc />
        public string Name => "ToString";

        /// <inheritdoc />
        public string Description => Strings.ToStringWithParameterDescription("ohm");

        /// <summary>
        /// Возвращает строковое представление сопротивления.
        /// </summary>
        /// <param name="evaluationContext">Контекст вычисления выражения.</param>
        /// <param name="value">Сопротивление.</param>
        /// <param name="dimension">Единица измерения.</param>
        public string Evaluate(
            ExpressionEvaluationContext evaluationContext,
            Resistance value,
            string dimension)
        {
            // The guard turns a null unit into an immediate argument error before any comparison.
            Guard.ThrowIf.Argument.IsNull(dimension, nameof(dimension));
            // The ordinal case-insensitive match accepts "ohm", "Ohm" or "OHM". The output has at
            // most three decimals, so 4.70049 prints as 4.7, and a negative value rounding to zero
            // prints as 0.
            if (String.Equals(dimension, "ohm", StringComparison.OrdinalIgnoreCase))
                return Ohm.ValueInOhm(value.Ohm).ToString("0.###;-0.###;0");
            // Every other unit text, for example "kohm", is refused here with the type and the
            // text in the message.
            throw new ArgumentException($"Incorrect dimension for {typeof(Resistance)} - {dimension}");
        }
    }
}
