using Eldeza.CommonValueObjects;
using Eldeza.ExpressionEvaluator.CommonFunctions.Resources;

using Prisarix.Common.Guards;
using Prisarix.Common.ValueObjects.Common;

namespace Eldeza.ExpressionEvaluator.CommonFunctions
{
    /// <summary>
    /// Функция преобразования матрицы преобразований проекции в строку.
    /// </summary>
    [CustomFunction]
    public sealed class ToStringFunctionForProjectionTransformationMatrix : ICustomFunction<ProjectionTransformationMatrix, string, string, string>
    {
        /// <inheritdoc />
        public string Name => "ToString";

        /// <inheritdoc />
        public string Description => Strings.ToStringWithTwoParametersDescription("m, mm", "rad, deg");

        /// <summary>
        /// Возвращает строковое представление матрицы преобразований проекции.
        /// </summary>
        /// <param name="evaluationContext">Контекст вычисления выражения.</param>
        /// <param name="value">Матрица преобразований проекции.</param>
        /// <param name="lengthDimension">Единица измерения длины.</param>
        /// <param name="angleDimension">Единица измерения углов.</param>
        public string Evaluate(
            ExpressionEvaluationContext evaluationContext,
            ProjectionTransformationMatrix value,
            string lengthDimension,
            string angleDimension)
        {
            // All arguments are checked for null before the helper runs. Length and angle units
            // are validated by GetStringFromTransformationMatrix, which must accept the "m, mm"
            // and "rad, deg" names listed in Description.
            Guard.ThrowIf.Argument.IsNull(lengthDimension, nameof(lengthDimension));
            Guard.ThrowIf.Argument.IsNull(value, nameof(value));
            Guard.ThrowIf.Argument.IsNull(angleDimension, nameof(angleDimension));
            // Only the inner Matrix is passed on, so the helper never sees the wrapper object.
            return ToStringHelper.GetStringFromTransformationMatrix(value.Matrix, lengthDimension, angleDimension);
        }
    }
}
