/*
 * Exposes a ToString expression function that prints a CalendarTimeInterval as a plain number of
 * months. It accepts only the unit text "m". The month amount is read through the
 * ValueObjectsAccess accessor and printed with at most three decimals.
 */
using System;

using Eldeza.ExpressionEvaluator.CommonFunctions.Resources;

using Prisarix.Common.Guards;
using Prisarix.Common.ValueObjects.Common;

using static Prisarix.Common.InternationalSystemOfUnits.Access.ValueObjectsAccess;

namespace Eldeza.ExpressionEvaluator.CommonFunctions
{
    /// <summary>
    /// Функция преобразования календарного отрезка в строку.
    /// </summary>
    [CustomFunction]
    public sealed class ToStringFunctionForCalendarTimeInterval : ICustomFunction<CalendarTimeInterval, String, String>
    {
        /// <inheritdoc />
        public String Name => "ToString";

        /// <inheritdoc />
        public String Description => Strings.ToStringWithParameterDescription("m");

        /// <summary>
        /// Возвращает строковое представление календарного отрезка.
        /// </summary>
        /// <param name="evaluationContext">Контекст вычисления выражения.</param>
        /// <param name="value">Календарный отрезок.</param>
        /// <param name="dimension">Единица измерения.</param>
        public String Evaluate(
            ExpressionEvaluationContext evaluationContext,
            CalendarTimeInterval value,
            String dimension)
        {
            // A null unit is stopped here, before the comparison, so it never reaches the
            // dimension error below.
            Guard.ThrowIf.Argument.IsNull(dimension, nameof(dimension));
            // The match is ordinal and ignores case, so "m" and "M" both pass. The text must agree
            // with the unit listed in Description.
            if (String.Equals(dimension, "m", StringComparison.OrdinalIgnoreCase))
                return Month.ValueInMonth(value.Month).ToString("0.###;-0.###;0");
            // Any other unit text, such as "d", ends here. The message names the type and the
            // rejected text.
            throw new ArgumentException(
                $"Incorrect dimension for {typeof(CalendarTimeInterval)} - {dimension}");
        }
    }
}
