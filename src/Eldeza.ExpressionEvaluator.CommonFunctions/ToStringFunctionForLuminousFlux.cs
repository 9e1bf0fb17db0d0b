/*
 * Implements the ToString expression function for luminous flux. It prints the amount in lumens
 * when the unit text is "l" and rejects every other unit.
 */
using System;

using Eldeza.ExpressionEvaluator.CommonFunctions.Resources;

using Prisarix.Common.Guards;
using Prisarix.Common.ValueObjects.Lighting;

using static Prisarix.Common.InternationalSystemOfUnits.Access.ValueObjectsAccess;

namespace Eldeza.ExpressionEvaluator.CommonFunctions
{
    /// <summary>
    /// Функция преобразования светового потока в строку.
    /// </summary>
    [CustomFunction]
    public sealed class ToStringFunctionForLuminousFlux : ICustomFunction<LuminousFlux, String, String>
    {
        /// <inheritdoc />
        public String Name => "ToString";

        /// <inheritdoc />
        public String Description => Strings.ToStringWithParameterDescription("l");

        /// <summary>
        /// Возвращает строковое представление светового потока.
        /// </summary>
        /// <param name="evaluationContext">Контекст вычисления выражения.</param>
        /// <param name="value">Световой поток.</param>
        /// <param name="dimension">Единица измерения.</param>
        public String Evaluate(
            ExpressionEvaluationContext evaluationContext,
            LuminousFlux value,
            String dimension)
        {
            // A null unit fails at this guard rather than at the comparison below.
            Guard.ThrowIf.Argument.IsNull(dimension, nameof(dimension));
            // The match ignores case, so "L" also works. The format gives up to three decimals, so
            // 1500.25 prints as 1500.25 and a negative value that rounds to zero prints as 0.
            if (String.Equals(dimension, "l", StringComparison.OrdinalIgnoreCase))
                return Lumen.ValueInLumen(value.Lumen).ToString("0.###;-0.###;0");
            // Any text other than "l" reaches this throw, which names both the type and the given
            // text.
            throw new ArgumentException($"Incorrect dimension for {typeof(LuminousFlux)} - {dimension}");
        }
    }
}
