/*
 * Exposes a ToString expression function that writes a Position2D as "X: ..., Y: ..." in mm or m.
 */
namespace Eldeza.ExpressionEvaluator.CommonFunctions;

using Prisarix.Common.CodeConventions.Attributes;
using Prisarix.Common.Guard;
using Prisarix.Common.ValueObjects.Common;
using Eldeza.ExpressionEvaluator.CommonFunctions.Resources;

/// <summary>
/// Кастомная функция, преобразующая <see cref="Position2D"/> к <see cref="string"/>.
/// </summary>
[CustomFunction]
public sealed class ToStringFunctionForPosition2D : ICustomFunction<Position2D, string, string>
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
    public string Evaluate(ExpressionEvaluationContext evaluationContext, Position2D value, string dimension)
    {
        Guard.ThrowIf.Argument.IsNull(dimension, nameof(dimension));

        // ToStringHelper.GetStringFromMeter formats each coordinate separately with the same unit,
        // so any handling of an unknown unit happens there rather than here. The labels and
        // separator are literal text, not resource strings.
        return "X: " + ToStringHelper.GetStringFromMeter(value.X, dimension) + ", Y: " + ToStringHelper.GetStringFromMeter(value.Y, dimension);
    }
}
