/*
 * Provides the ToString expression function for electric current. It prints the amount in amperes
 * when the caller passes the unit text "a" and refuses any other unit.
 */
using System;

using Eldeza.ExpressionEvaluator.CommonFunctions.Resources;

using Prisarix.Common.Guards;
using Prisarix.Common.ValueObjects.Electricity;

using static Prisarix.Common.InternationalSystemOfUnits.Access.ValueObjectsAccess;

namespace Eldeza.ExpressionEvaluator.CommonFunctions
{
    /// <summary>
    /// Функция преобразования силы тока в строку.
    /// </summary>
    [CustomFunction]
    public sealed class ToStringFunctionForCurrent : ICustomFunction<Current, String, String>
    {
        /// <inheritdoc />
        public String Name => "ToString";

        /// <inheritdoc />
        public String Description => Strings.ToStringWithParameterDescription("a");

        /// <summary>
        /// Возвращает строковое представление силы тока.
        /// </summary>
        /// <param name="evaluationContext">Контекст вычисления выражения.</param>
        /// <param name="value">Сила тока.</param>
        /// <param name="dimension">Единица измерения.</param>
        public String Evaluate(
            ExpressionEvaluationContext evaluationContext,
            Current value,
            String dimension)
        {
            // The guard stops null first, so the unit check below only ever sees a real string.
            Guard.ThrowIf.Argument.IsNull(dimension, nameof(dimension));
            // Both "a" and "A" select amperes. The format has positive, negative and zero
            // sections: 12.3456 prints as 12.346, and -0.0002, which rounds to zero, prints as 0
            // rather than -0.
            if (String.Equals(dimension, "a", StringComparison.OrdinalIgnoreCase))
                return Ampere.ValueInAmpere(value.Ampere).ToString("0.###;-0.###;0");
            // Every unit text other than "a", for example "ma", lands here.
            throw new ArgumentException($"Incorrect dimension for {typeof(Current)} - {dimension}");
        }
    }
}
