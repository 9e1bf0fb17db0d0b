/*
 * Provides the ToString expression function for Voltage. It prints the value in volts when the
 * unit text is "v" and refuses anything else.
 */
using System;

using Eldeza.ExpressionEvaluator.CommonFunctions.Resources;

using Prisarix.Common.Guards;
using Prisarix.Common.ValueObjects.Electricity;

using static Prisarix.Common.InternationalSystemOfUnits.Access.ValueObjectsAccess;

namespace Eldeza.ExpressionEvaluator.CommonFunctions
{
    /// <summary>
    /// Функция преобразования напряжения в строку.
    /// </summary>
    [CustomFunction]
    public sealed class ToStringFunctionForVoltage : ICustomFunction<Voltage, String, String>
    {
        /// <inheritdoc />
        public String Name => "ToString";

        /// <inheritdoc />
        public String Description => Strings.ToStringWithParameterDescription("v");

        /// <summary>
        /// Возвращает строковое представление напряжения.
        /// </summary>
        /// <param name="evaluationContext">Контекст вычисления выражения.</param>
        /// <param name="value">Напряжения.</param>
        /// <param name="dimension">Единица измерения.</param>
        public String Evaluate(
            ExpressionEvaluationContext evaluationContext,
            Voltage value,
            String dimension)
        {
            // The guard fails on a null unit before the comparison runs.
            Guard.ThrowIf.Argument.IsNull(dimension, nameof(dimension));
            // Both "v" and "V" match. With three format sections, 230.12345 prints as 230.123, and
            // -0.0001 rounds to zero and prints as 0, not -0.
            if (String.Equals(dimension, "v", StringComparison.OrdinalIgnoreCase))
                return Volt.ValueInVolt(value.Volt).ToString("0.###;-0.###;0");
            // Any text other than "v", for example "kv", reaches this exception, whose message
            // names the type and the text.
            throw new ArgumentException($"Incorrect dimension for {typeof(Voltage)} - {dimension}");
        }
    }
}
