/*
 * Exposes a ToString expression function that prints a LinearWeight as a number in a
 * weight-per-length unit chosen by two strings. It converts the KilogramPerMeter component with
 * the two-unit helper, passing the weight unit first, then formats the double with up to three
 * decimals; apart from that last step it matches the ToFloat version.
 */
namespace Eldeza.ExpressionEvaluator.CommonFunctions;

using System;
using Eldeza.ExpressionEvaluator.CommonFunctions.Resources;
using Prisarix.Common.CodeConventions.Attributes;
using Prisarix.Common.Guard;
using Prisarix.Common.ValueObjects.Common;

/// <summary>
/// Кастомная функция, преобразующая <see cref="LinearWeight"/> к <see cref="string"/>.
/// </summary>
[CustomFunction]
public sealed class ToStringFunctionForLinearWeight : ICustomFunction<LinearWeight, string, string, string>
{
    /// <summary>
    /// Имя функции.
    /// </summary>
    public string Name => "ToString";

    /// <summary>
    /// Описание функции.
    /// </summary>
    public string Description => Strings.ToStringWithTwoParametersDescription("kg, g", "m, mm");

    /// <inheritdoc cref="ICustomFunction.Evaluate(ExpressionEvaluationContext)"/>
    public string Evaluate(ExpressionEvaluationContext evaluationContext, LinearWeight value, string weightDimension, string lengthDimension)
    {
        // Null checks run length unit, weight unit, then value, so the first null in that order is
        // the one reported.
        Guard.ThrowIf.Argument.IsNull(lengthDimension, nameof(lengthDimension));
        Guard.ThrowIf.Argument.IsNull(weightDimension, nameof(weightDimension));
        Guard.ThrowIf.Argument.IsNull(value, nameof(value));

        if (ValueObjectsToDoubleHelper.TryEvaluate(value.KilogramPerMeter, weightDimension, lengthDimension, out var result))
            return result.ToString("0.###;-0.###;0");

        throw new ArgumentException($"Incorrect dimension for {typeof(LinearWeight)} - {weightDimension}, {lengthDimension}");
    }
}
