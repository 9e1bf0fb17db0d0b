/*
 * Supplies the ToString expression function for luminance, which takes two unit texts. The pair is
 * looked up in a per-instance table of conversion delegates. Only ("c", "m2") is registered, and
 * it maps to the candela-per-square-metre amount. Any other pair is refused.
 */
using System;
using System.Collections.Generic;

using Eldeza.ExpressionEvaluator.CommonFunctions.Resources;

using Prisarix.Common.Guards;
using Prisarix.Common.InternationalSystemOfUnits;
using Prisarix.Common.ValueObjects.Lighting;

using static Prisarix.Common.InternationalSystemOfUnits.Access.ValueObjectsAccess;

namespace Eldeza.ExpressionEvaluator.CommonFunctions
{
    /// <summary>
    /// Функция преобразования яркости в строку.
    /// </summary>
    [CustomFunction]
    public sealed class ToStringFunctionForLuminance : ICustomFunction<Luminance, string, string, string>
    {
        /// <inheritdoc />
        public string Name => "ToString";

        /// <inheritdoc />
        public string Description => Strings.ToStringWithTwoParametersDescription("c", "m2");

        /// <summary>
        /// Возвращает строковое представление яркости.
        /// </summary>
        /// <param name="evaluationContext">Контекст вычисления выражения.</param>
        /// <param name="value">Яркость излучения от поверхности в заданном направлении.</param>
        /// <param name="resistanceDimension">Единица измерения для яркости.</param>
        /// <param name="lengthDimension">Единица измерения для длины.</param>
        public string Evaluate(
            ExpressionEvaluationContext evaluationContext,
            Luminance value,
            string resistanceDimension,
            string lengthDimension)
        {
            // Both unit texts are checked for null before the lookup. Because lengthDimension is
            // checked first, it is the one reported when both are missing.
            Guard.ThrowIf.Argument.IsNull(lengthDimension, nameof(lengthDimension));
            Guard.ThrowIf.Argument.IsNull(resistanceDimension, nameof(resistanceDimension));

            // The tuple key compares its strings with default case-sensitive equality, so ("C",
            // "M2") misses. The single-unit functions ignore case, but this one does not. A hit
            // prints at most three decimals.
            if (_luminanceFuncs.TryGetValue((resistanceDimension, lengthDimension), out var mathFunc))
                return mathFunc(value.CandelaPerSquareMeter).ToString("0.###;-0.###;0");
            // Raised for any pair not in the table, and the message names both texts.
            throw new ArgumentException($"Incorrect dimension for {typeof(Luminance)} - {resistanceDimension}, {lengthDimension}");
        }

        /// <summary>
        /// Field initializers run at construction, so the table is filled before Evaluate can run
        /// even though it is declared after it. To support another unit pair, add an entry here and
        /// list it in Description.
        /// </summary>
        private readonly IReadOnlyDictionary<(string, string), Func<CandelaPerSquareMeter, double>> _luminanceFuncs = new Dictionary<(string, string), Func<CandelaPerSquareMeter, double>>()
        {
            { ("c", "m2"), Prisarix.Common.InternationalSystemOfUnits.Access.ValueObjectsAccess.CandelaPerSquareMeter.ValueInCandelaPerSquareMeter }
        };
    }
}
