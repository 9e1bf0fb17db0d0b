using System;

using Eldeza.ExpressionEvaluator.CommonFunctions.Resources;

using Prisarix.Common.Guards;
using Prisarix.Common.ValueObjects.Common;

namespace Eldeza.ExpressionEvaluator.CommonFunctions
{
    /// <summary>
    /// Функция преобразования скорости в строку.
    /// </summary>
    [CustomFunction]
    public sealed class ToStringFunctionForSpeed : ICustomFunction<Speed, String, String, String>
    {
        /// <inheritdoc />
        public String Name => "ToString";

        /// <inheritdoc />
        public String Description => Strings.ToStringWithTwoParametersDescription("mm, m, km", "s, h");

        /// <summary>
        /// Возвращает строковое представление скорости.
        /// </summary>
        /// <param name="evaluationContext">Контекст вычисления выражения.</param>
        /// <param name="value">Скорость.</param>
        /// <param name="lengthDimension">Единицы измерения пути.</param>
        /// <param name="timeDimension">Единицы измерения времени.</param>
        public String Evaluate(
            ExpressionEvaluationContext evaluationContext,
            Speed value,
            String lengthDimension,
            String timeDimension)
        {
            // Both unit arguments are rejected when null before the helper runs. Unknown unit
            // names are left to ToStringHelper.GetStringFromSpeed, which must accept every
            // combination of "mm, m, km" with "s, h" that the description advertises.
            Guard.ThrowIf.Argument.IsNull(timeDimension, nameof(timeDimension));
            Guard.ThrowIf.Argument.IsNull(lengthDimension, nameof(lengthDimension));
            // Keep the description list and this helper in step, because users only learn the
            // valid unit names from the description.
            return ToStringHelper.GetStringFromSpeed(value, lengthDimension, timeDimension);
        }
    }
}
