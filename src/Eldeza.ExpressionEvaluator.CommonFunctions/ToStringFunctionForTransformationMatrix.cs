/*
 * Exposes a ToString expression function that describes a TransformationMatrix using two units,
 * one for lengths (m, mm) and one for angles (rad, deg). After the null checks, all formatting is
 * left to ToStringHelper.GetStringFromTransformationMatrix.
 */
namespace Eldeza.ExpressionEvaluator.CommonFunctions;

using Eldeza.ExpressionEvaluator.CommonFunctions.Resources;
using Prisarix.Common.CodeConventions.Attributes;
using Prisarix.Common.Guard;
using Prisarix.Common.ValueObjects.Common;

/// <summary>
/// Кастомная функция, преобразующая <see cref="TransformationMatrix"/> к <see cref="string"/>.
/// </summary>
[CustomFunction]
public sealed class ToStringFunctionForTransformationMatrix : ICustomFunction<TransformationMatrix, string, string, string>
{
    /// <summary>
    /// Имя функции.
    /// </summary>
    public string Name => "ToString";

    /// <summary>
    /// Описание функции.
    /// </summary>
    public string Description => Strings.ToStringWithTwoParametersDescription("m, mm", "rad, deg");

    /// <inheritdoc cref="ICustomFunction.Evaluate(ExpressionEvaluationContext)"/>
    public string Evaluate(ExpressionEvaluationContext evaluationContext, TransformationMatrix value, string lengthDimension, string angleDimension)
    {
        // Checks run angle unit, length unit, then matrix, so with several nulls the error names
        // angleDimension. The helper call passes the length unit before the angle unit, the
        // reverse of the check order.
        Guard.ThrowIf.Argument.IsNull(angleDimension, nameof(angleDimension));
        Guard.ThrowIf.Argument.IsNull(lengthDimension, nameof(lengthDimension));
        Guard.ThrowIf.Argument.IsNull(value, nameof(value));

        return ToStringHelper.GetStringFromTransformationMatrix(value, lengthDimension, angleDimension);
    }
}
