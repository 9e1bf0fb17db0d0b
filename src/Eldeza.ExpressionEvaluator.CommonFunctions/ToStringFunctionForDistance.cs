/*
 * Exposes a ToString expression function that writes a Distance as text in mm or m. The one-unit
 * helper converts its Meter component, and the resulting double is formatted with at most three
 * decimals; an unknown unit raises ArgumentException.
 */
namespace Eldeza.ExpressionEvaluator.CommonFunctions;

using System;
using Eldeza.ExpressionEvaluator.CommonFunctions.Resources;
using Prisarix.Common.CodeConventions.Attributes;
using Prisarix.Common.Guard;
using Prisarix.Common.ValueObjects.Common;

/// <summary>
/// Кастомная функция, преобразующая <see cref="Distance"/> к <see cref="string"/>.
/// </summary>
[CustomFunction]
public sealed class ToStringFunctionForDistance : ICustomFunction<Distance, string, string>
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
    public string Evaluate(ExpressionEvaluationContext evaluationContext, Distance distance, string dimension)
    {
        Guard.ThrowIf.Argument.IsNull(dimension, nameof(dimension));

        // Under the format's three sections, a result such as 2000 prints as "2000". A result of
        // 0.0004 rounds to zero and falls to the third section, printing "0".
        if (ValueObjectsToDoubleHelper.TryEvaluate(distance.Meter, dimension, out var result))
            return result.ToString("0.###;-0.###;0");

        throw new ArgumentException($"Incorrect dimension for {typeof(Distance)} - {dimension}");
    }
}
