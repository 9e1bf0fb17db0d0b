/*
 * Renders a SpeedColorPair as text. Its speed is formatted through ToStringHelper with the
 * caller's length and time units, its color goes through the same helper without units, and the
 * two results are joined.
 */
using Eldeza.ExpressionEvaluator.CommonFunctions.Resources;
using Eldeza.HVAC.ValueObjects;

using Prisarix.Common.Guards;

namespace Eldeza.ExpressionEvaluator.CommonFunctions
{
    /// <summary>
    /// Only the speed half takes units, which is why Description lists length and time choices and
    /// no color option.
    /// </summary>
    [CustomFunction]
    public sealed class ToStringFunctionForSpeedColorPair : ICustomFunction<SpeedColorPair, string, string, string>
    {
        /// <inheritdoc />
        public string Name => "ToString";

        /// <inheritdoc />
        public string Description => Strings.ToStringWithTwoParametersDescription("mm, m, km", "s, h");

        /// <summary>
        /// Возвращает строковое представление пары зависимости скорости воздуха от цвета.
        /// </summary>
        /// <param name="evaluationContext">Контекст вычисления выражения.</param>
        /// <param name="value">Пара характеристик.</param>
        /// <param name="lengthDimension">Единицы измерения пути.</param>
        /// <param name="timeDimension">Единицы измерения времени.</param>
        public string Evaluate(
            ExpressionEvaluationContext evaluationContext,
            SpeedColorPair value,
            string lengthDimension,
            string timeDimension)
        {
            // All three arguments are null-checked before either part is formatted, starting with
            // the time unit.
            Guard.ThrowIf.Argument.IsNull(timeDimension, nameof(timeDimension));
            Guard.ThrowIf.Argument.IsNull(lengthDimension, nameof(lengthDimension));
            Guard.ThrowIf.Argument.IsNull(value, nameof(value));

            // Unit validation for the speed happens inside the helper, the same call the plain
            // Speed function uses.
            var speed = ToStringHelper.GetStringFromSpeed(value.Speed, lengthDimension, timeDimension);
            var color = ToStringHelper.GetStringFromColor(value.Color);
            // Doubled braces are literal, so each part gets its own braces: speed text 2.5 and
            // color text X give {2.5} : {X}.
            return $"{{{speed}}} : {{{color}}}";
        }
    }
}
