namespace Eldeza.ExpressionEvaluator.CommonFunctions;

using Eldeza.ExpressionEvaluator.CommonFunctions.Resources;
using Prisarix.Common.CodeConventions.Attributes;
using Prisarix.Common.Guard;
using Prisarix.Common.ValueObjects.Common;

/// <summary>
/// Кастомная функция, преобразующая <see cref="Angle"/> к <see cref="string"/>.
/// </summary>
[CustomFunction]
public sealed class ToStringFunctionForAngle : ICustomFunction<Angle, string, string>
{
    /// <summary>
    /// Имя функции.
    /// </summary>
    public string Name => "ToString";

    /// <summary>
    /// Описание функции.
    /// </summary>
    public string Description => Strings.ToStringWithParameterDescription("rad, deg");

    /// <inheritdoc cref="ICustomFunction.Evaluate(ExpressionEvaluationContext)"/>
    public string Evaluate(ExpressionEvaluationContext evaluationContext, Angle angle, string dimension)
    {
        // The helper owns unit checking and formatting, so accepted units depend on
        // GetStringFromAngle.
        Guard.ThrowIf.Argument.IsNull(dimension, nameof(dimension));

        // An unknown unit is handled inside the helper rather than by an exception thrown in this
        // method.
        return ToStringHelper.GetStringFromAngle(angle, dimension);
    }
}
