/*
 * Supplies the ToString expression function for WireResistivity, which takes a resistance unit and
 * a length unit. The pair is looked up in a per-instance table of conversion delegates. Only
 * ("ohm", "m") is registered, and it maps to the ohm-per-metre amount. Every other pair is
 * refused.
 */
using System;
using System.Collections.Generic;

using Eldeza.ExpressionEvaluator.CommonFunctions.Resources;

using Prisarix.Common.Guards;
using Prisarix.Common.InternationalSystemOfUnits;
using Prisarix.Common.ValueObjects.Electricity;

using static Prisarix.Common.InternationalSystemOfUnits.Access.ValueObjectsAccess;

namespace Eldeza.ExpressionEvaluator.CommonFunctions
{
    /// <summary>
    /// Функция преобразования удельного сопротивления в строку.
    /// </summary>
    [CustomFunction]
    public sealed class ToStringFunctionForWireResistivity : ICustomFunction<WireResistivity, string, string, string>
    {
        /// <inheritdoc />
        public string Name => "ToString";

        /// <inheritdoc />
        public string Description => Strings.ToStringWithTwoParametersDescription("ohm", "m");

        /// <summary>
        /// Возвращает строковое представление удельного сопротивления.
        /// </summary>
        /// <param name="evaluationContext">Контекст вычисления выражения.</param>
        /// <param name="value">Сопротивление электрических линий при конкретной площади сечения проводника.</param>
        /// <param name="resistanceDimension">Единица измерения для сопротивления.</param>
        /// <param name="lengthDimension">Единица измерения для расстояния.</param>
        public string Evaluate(
            ExpressionEvaluationContext evaluationContext,
            WireResistivity value,
            string resistanceDimension,
            string lengthDimension)
        {
            // Both texts are null-checked before the lookup. lengthDimension comes first, so it is
            // the one reported when both are null.
            Guard.ThrowIf.Argument.IsNull(lengthDimension, nameof(lengthDimension));
            Guard.ThrowIf.Argument.IsNull(resistanceDimension, nameof(resistanceDimension));
            // The tuple key uses default case-sensitive string equality, so ("OHM", "M") misses,
            // unlike the single-unit Resistance function that ignores case. A hit prints at most
            // three decimals, so 0.0175 prints as 0.018.
            if (_wireResistivityFuncs.TryGetValue((resistanceDimension, lengthDimension), out var mathFunc))
                return mathFunc(value.OhmPerMeter).ToString("0.###;-0.###;0");
            // Raised for any unregistered pair, and the message lists both unit texts.
            throw new ArgumentException($"Incorrect dimension for {typeof(WireResistivity)} - {resistanceDimension}, {lengthDimension}");
        }

        /// <summary>
        /// Field initializers run at construction, so the table exists before Evaluate can be
        /// called even though it is declared below it. Adding a unit pair means adding an entry
        /// here and extending the lists in Description.
        /// </summary>
        private readonly IReadOnlyDictionary<(string, string), Func<OhmPerMeter, double>> _wireResistivityFuncs = new Dictionary<(string, string), Func<OhmPerMeter, double>>()
        {
            { ("ohm", "m"), Prisarix.Common.InternationalSystemOfUnits.Access.ValueObjectsAccess.OhmPerMeter.ValueInOhmPerMeter }
        };
    }
}
