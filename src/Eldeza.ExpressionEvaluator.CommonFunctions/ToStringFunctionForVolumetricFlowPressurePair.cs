/*
 * Formats a VolumetricFlowPressurePair as one braced string. ToStringHelper converts the flow with
 * the given volume and time units and the pressure with the given pressure unit.
 */
using Eldeza.ExpressionEvaluator.CommonFunctions.Resources;
using Eldeza.HVAC.ValueObjects;

using Prisarix.Common.Guards;

namespace Eldeza.ExpressionEvaluator.CommonFunctions
{
    /// <summary>
    /// Takes three unit texts in the order volume, time and pressure, matching the three groups in
    /// Description.
    /// </summary>
    [CustomFunction]
    public sealed class ToStringFunctionForVolumetricFlowPressurePair : ICustomFunction<VolumetricFlowPressurePair, string, string, string, string>
    {
        /// <inheritdoc />
        public string Name => "ToString";

        /// <inheritdoc />
        public string Description => Strings.ToStringWithThreeParametersDescription("mm3, m3", "s, h", "pa");

        /// <summary>
        /// Возвращает строковое представление пары зависимости объемного расхода воздуха от давления.
        /// </summary>
        /// <param name="evaluationContext">Контекст вычисления выражения.</param>
        /// <param name="value">Пара характеристик.</param>
        /// <param name="volumeDimension">Единицы измерения объема.</param>
        /// <param name="timeDimension">Единицы измерения времени.</param>
        /// <param name="pressureDimension">Единицы измерения давления.</param>
        public string Evaluate(
            ExpressionEvaluationContext evaluationContext,
            VolumetricFlowPressurePair value,
            string volumeDimension,
            string timeDimension,
            string pressureDimension)
        {
            // With several nulls the time unit is reported first, then the volume unit, the pair
            // and the pressure unit.
            Guard.ThrowIf.Argument.IsNull(timeDimension, nameof(timeDimension));
            Guard.ThrowIf.Argument.IsNull(volumeDimension, nameof(volumeDimension));
            Guard.ThrowIf.Argument.IsNull(value, nameof(value));
            Guard.ThrowIf.Argument.IsNull(pressureDimension, nameof(pressureDimension));

            // The local named speed holds the volumetric flow text. It comes from the same helper
            // call as the plain VolumetricFlow function, so unit validation is shared.
            var speed = ToStringHelper.GetStringFromVolumetricFlow(value.VolumetricFlow, volumeDimension, timeDimension);
            var pressure = ToStringHelper.GetStringFromPressure(value.Pressure, pressureDimension);
            // One brace pair wraps both parts: flow text 0.5 and pressure text 120 give {0.5 :
            // 120}.
            return $"{{{speed} : {pressure}}}";
        }
    }
}
