/*
 * Exposes a ToFloat expression function that turns an Angle into a plain double, in the unit named
 * by a dimension string. Evaluate passes the angle and the unit text to
 * ValueObjectsToDoubleHelper.TryEvaluate, and throws when the helper reports that the unit is not
 * supported.
 */
namespace Eldeza.ExpressionEvaluator.CommonFunctions;

using System;
using Eldeza.ExpressionEvaluator.CommonFunctions.Resources;
using Prisarix.Common.CodeConventions.Attributes;
using Prisarix.Common.Guard;
using Prisarix.Common.ValueObjects.Common;

/// <summary>
/// Кастомная функция, преобразующая <see cref="Angle"/> к <see cref="double"/>.
/// </summary>
[CustomFunction]
public sealed class ToFloatFunctionForAngle : ICustomFunction<Angle, string, double>
{
    /// <summary>
    /// Имя функции.
    /// </summary>
    public string Name => "ToFloat";

    /// <summary>
    /// Описание функции.
    /// </summary>
    public string Description
    {
        get => Strings.ToFloatWithParameterDescription("rad, deg");
    }

    /// <inheritdoc cref="ICustomFunction.Evaluate(ExpressionEvaluationContext)"/>
    public double Evaluate(ExpressionEvaluationContext evaluationContext, Angle angle, string dimension)
    {
        Guard.ThrowIf.Argument.IsNull(dimension, nameof(dimension));

        if (ValueObjectsToDoubleHelper.TryEvaluate(angle, dimension, out var result))
            return result;

        // Reached for any unit the helper rejects. The message carries the full type name and the
        // unit text exactly as given.
        throw new ArgumentException($"Incorrect dimension for {typeof(Angle)} - {dimension}");
    }
}
