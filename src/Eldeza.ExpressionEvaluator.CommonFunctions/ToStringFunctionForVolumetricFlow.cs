using Eldeza.ExpressionEvaluator.CommonFunctions.Resources;

using Prisarix.Common.Guards;
using Prisarix.Common.ValueObjects.HVAC;

namespace Eldeza.ExpressionEvaluator.CommonFunctions
{
    /// <summary>
    /// Функция преобразования объемного расхода в строку.
    /// </summary>
    [CustomFunction]
    public sealed class ToStringFunctionForVolumetricFlow : ICustomFunction<VolumetricFlow, string, string, string>
    {
        /// <inheritdoc />
        public string Name => "ToString";

        /// <inheritdoc />
        public string Description => Strings.ToStringWithTwoParametersDescription("mm3, m3", "s, h");

        /// <summary>
        /// Возвращает строковое представление объемного расхода.
        /// </summary>
        /// <param name="evaluationContext">Контекст вычисления выражения.</param>
        /// <param name="value">Объемный расход.</param>
        /// <param name="volumeDimension">Единицы измерения объема.</param>
        /// <param name="timeDimension">Единицы измерения времени.</param>
        public string Evaluate(
            ExpressionEvaluationContext evaluationContext,
            VolumetricFlow value,
            string volumeDimension,
            string timeDimension)
        {
            // Both unit arguments are checked for null here. Deciding which pairs of "mm3, m3" and
            // "s, h" are valid is left to ToStringHelper.GetStringFromVolumetricFlow.
            Guard.ThrowIf.Argument.IsNull(timeDimension, nameof(timeDimension));
            Guard.ThrowIf.Argument.IsNull(volumeDimension, nameof(volumeDimension));
            // The pair types below call the same helper, so changing its accepted units changes
            // them too.
            return ToStringHelper.GetStringFromVolumetricFlow(value, volumeDimension, timeDimension);
        }
    }
}
