/*
 * Formats a SpeedPressurePair as one braced string. ToStringHelper converts its speed with the
 * given length and time units and its pressure with the given pressure unit.
 */
using Eldeza.ExpressionEvaluator.CommonFunctions.Resources;
using Eldeza.HVAC.ValueObjects;

using Prisarix.Common.Guards;

namespace Eldeza.ExpressionEvaluator.CommonFunctions
{
    /// <summary>
    /// Takes three unit texts in a fixed order, length, time and pressure, which matches the three
    /// groups listed in Description.
    /// </summary>
    [CustomFunction]
    public sealed class ToStringFunctionForSpeedPressurePair : ICustomFunction<SpeedPressurePair, string, string, string, string>
    {
        /// <inheritdoc />
        public string Name => "ToString";

        /// <inheritdoc />
        public string Description => Strings.ToStringWithThreeParametersDescription("mm, m, km", "s, h", "pa");

        /// <summary>
        /// Возвращает строковое представление пары зависимости скорости воздуха от давления.
        /// </summary>
        /// <param name="evaluationContext">Контекст вычисления выражения.</param>
        /// <param name="value">Пара характеристик.</param>
        /// <param name="lengthDimension">Единицы измерения пути.</param>
        /// <param name="timeDimension">Единицы измерения времени.</param>
        /// <param name="pressureDimension">Единицы измерения давления.</param>
        public string Evaluate(
            ExpressionEvaluationContext evaluationContext,
            SpeedPressurePair value,
            string lengthDimension,
            string timeDimension,
            string pressureDimension)
        {
            // Guards run in this order, so with several nulls the time unit is reported first. The
            // pair itself is checked before the pressure unit.
            Guard.ThrowIf.Argument.IsNull(timeDimension, nameof(timeDimension));
            Guard.ThrowIf.Argument.IsNull(lengthDimension, nameof(lengthDimension));
            Guard.ThrowIf.Argument.IsNull(value, nameof(value));
            Guard.ThrowIf.Argument.IsNull(pressureDimension, nameof(pressureDimension));

            // The speed goes through the same helper call as the plain Speed function, so both
            // accept the same unit texts.
            var speed = ToStringHelper.GetStringFromSpeed(value.Speed, lengthDimension, timeDimension);
            var pressure = ToStringHelper.GetStringFromPressure(value.Pressure, pressureDimension);
            // One brace pair wraps both parts, while the color pair braces each part: speed text
            // 2.5 and pressure text 40 give {2.5 : 40}.
            return $"{{{speed} : {pressure}}}";
        }
    }
}
