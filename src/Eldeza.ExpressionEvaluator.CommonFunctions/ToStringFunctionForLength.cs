/*
 * Exposes a ToString expression function for Length that follows the same route as the Distance
 * version. It null-checks the length and then the unit, converts the Meter component with the
 * one-unit helper and formats the result with at most three decimals.
 */
namespace Eldeza.ExpressionEvaluator.CommonFunctions;

using System;
using Eldeza.ExpressionEvaluator.CommonFunctions.Resources;
using Prisarix.Common.CodeConventions.Attributes;
using Prisarix.Common.Guard;
using Prisarix.Common.ValueObjects.Common;

/// <summary>
/// Кастомная функция, преобразующая <see cref="Length"/> к <see cref="string"/>.
/// </summary>
[CustomFunction]
public sealed class ToStringFunctionForLength : ICustomFunction<Length, string, string>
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
    public string Evaluate(ExpressionEvaluationContext evaluationContext, Length length, string dimension)
    {
        Guard.ThrowIf.Argument.IsNull(length, nameof(length));
        Guard.ThrowIf.Argument.IsNull(dimension, nameof(dimension));

        // A negative result uses the second format section, so -1.23456 is written as "-1.235". If
        // the helper returns false, formatting is skipped and the code throws below.
        if (ValueObjectsToDoubleHelper.TryEvaluate(length.Meter, dimension, out var result))
            return result.ToString("0.###;-0.###;0");

        throw new ArgumentException($"Incorrect dimension for {typeof(Length)} - {dimension}");
    }
}
