namespace Eldeza.ExpressionEvaluator.CommonFunctions;

using Eldeza.ExpressionEvaluator.CommonFunctions.Resources;
using Prisarix.Common.CodeConventions.Attributes;
using Prisarix.Common.Guard;
using Prisarix.Common.ValueObjects.Common;

/// <summary>
/// Кастомная функция, преобразующая <see cref="Position3D"/> к <see cref="string"/>.
/// </summary>
[CustomFunction]
public sealed class ToStringFunctionForPosition3D : ICustomFunction<Position3D, string, string>
{
    /// <summary>
    /// Имя функции.
    /// </summary>
    public string Name => "ToString";

    /// <summary>
    /// Описание функции.
    /// </summary>
    public string Description => Strings.ToStringWithParameterDescription("mm, m");

    /// <inheritdoc cref="ICustomFunction.Evaluate(ExpressionEvaluationContext)"/>
    public string Evaluate(ExpressionEvaluationContext evaluationContext, Position3D value, string dimension)
    {
        // Unit checking and layout are done by GetStringFromPosition3D.
        Guard.ThrowIf.Argument.IsNull(dimension, nameof(dimension));

        // This helper also formats bounding box corners, so changing it changes both outputs.
        return ToStringHelper.GetStringFromPosition3D(value, dimension);
    }
}
