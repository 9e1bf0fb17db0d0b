/*
 * Provides the ToString expression function for Power. It prints the value in watts when asked for
 * the unit "w" and refuses anything else.
 */
using System;

using Eldeza.ExpressionEvaluator.CommonFunctions.Resources;

using Prisarix.Common.Guards;
using Prisarix.Common.ValueObjects.Electricity;

using static Prisarix.Common.InternationalSystemOfUnits.Access.ValueObjectsAccess;

namespace Eldeza.ExpressionEvaluator.CommonFunctions
{
    /// <summary>
    /// Функция преобразования мощности в строку.
    /// </summary>
    [CustomFunction]
    public sealed class ToStringFunctionForPower : ICustomFunction<Power, string, string>
    {
        /// <inheritdoc />
        public string Name => "ToString";

        /// <inheritdoc />
        public string Description => Strings.ToStringWithParameterDescription("w");

        /// <summary>
        /// Возвращает строковое представление мощности.
        /// </summary>
        /// <param name="evaluationContext">Контекст вычисления выражения.</param>
        /// <param name="value">Мощность.</param>
        /// <param name="dimension">Единица измерения.</param>
        public string Evaluate(ExpressionEvaluationContext evaluationContext, Power value, string dimension)
        {
            // Null is rejected up front so the comparison never handles it.
            Guard.ThrowIf.Argument.IsNull(dimension, nameof(dimension));
            // The match is case-insensitive, so "W" is also accepted. The format drops trailing
            // zeros and keeps three decimals: 2.50 prints as 2.5 and 0.0004 as 0.
            if (String.Equals(dimension, "w", StringComparison.OrdinalIgnoreCase))
                return Watt.ValueInWatt(value.Watt).ToString("0.###;-0.###;0");
            // Any unit other than "w", such as "kw", ends here.
            throw new ArgumentException($"Incorrect dimension for {typeof(Power)} - {dimension}");
        }
    }
}
