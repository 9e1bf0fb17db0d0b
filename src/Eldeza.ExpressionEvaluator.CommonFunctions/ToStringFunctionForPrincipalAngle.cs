/*
 * Exposes a ToString expression function for PrincipalAngle. The one-unit helper converts the
 * angle to rad or deg, the double is formatted with up to three decimals, and an unrecognised unit
 * raises ArgumentException.
 */
namespace Eldeza.ExpressionEvaluator.CommonFunctions;

using System;
using Eldeza.ExpressionEvaluator.CommonFunctions.Resources;
using Prisarix.Common.CodeConventions.Attributes;
using Prisarix.Common.Guard;
using Prisarix.Common.ValueObjects.Common;

/// <summary>
/// Кастомная функция, преобразующая <see cref="PrincipalAngle"/> к <see cref="string"/>.
/// </summary>
[CustomFunction]
public sealed class ToStringFunctionForPrincipalAngle : ICustomFunction<PrincipalAngle, string, string>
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
    public string Evaluate(ExpressionEvaluationContext evaluationContext, PrincipalAngle angle, string dimension)
    {
        Guard.ThrowIf.Argument.IsNull(dimension, nameof(dimension));

        // The output has no unit suffix, so a caller formatting 1.5707963 in rad gets "1.571" and
        // must keep track of the unit it asked for.
        if (ValueObjectsToDoubleHelper.TryEvaluate(angle, dimension, out var result))
            return result.ToString("0.###;-0.###;0");

        throw new ArgumentException($"Incorrect dimension for {typeof(PrincipalAngle)} - {dimension}");
    }
}
