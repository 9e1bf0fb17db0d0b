/*
 * Exposes a ToString expression function that describes a BoundingBox3D. It formats the box's two
 * corners with ToStringHelper.GetStringFromPosition3D in the requested unit and inserts them into
 * the BoundingBoxDescription resource text.
 */
namespace Eldeza.ExpressionEvaluator.CommonFunctions;

using Eldeza.ExpressionEvaluator.CommonFunctions.Resources;
using Prisarix.Common.CodeConventions.Attributes;
using Prisarix.Common.Guard;
using Prisarix.Common.ValueObjects.Common;

/// <summary>
/// Кастомная функция, преобразующая <see cref="BoundingBox3D"/> к <see cref="string"/>.
/// </summary>
[CustomFunction]
public sealed class ToStringFunctionForBoundingBox3D : ICustomFunction<BoundingBox3D, string, string>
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
    public string Evaluate(ExpressionEvaluationContext evaluationContext, BoundingBox3D value, string dimension)
    {
        Guard.ThrowIf.Argument.IsNull(dimension, nameof(dimension));

        // Max is formatted and passed first and Min second, so the resource text receives the
        // corners in that order; both use the same unit string.
        return Strings.BoundingBoxDescription(ToStringHelper.GetStringFromPosition3D(value.Max, dimension),
                                              ToStringHelper.GetStringFromPosition3D(value.Min, dimension));
    }
}
