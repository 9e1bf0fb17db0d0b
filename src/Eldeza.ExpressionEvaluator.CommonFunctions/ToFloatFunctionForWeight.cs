/*
 * Exposes a ToFloat expression function for Weight that returns a double in g or kg as requested.
 * The weight is null-checked ahead of the unit. Its Kilogram component, not the Weight object, is
 * then passed to the one-unit helper, the same path the Kilogram version takes.
 */
namespace Eldeza.ExpressionEvaluator.CommonFunctions;

using System;
using Eldeza.ExpressionEvaluator.CommonFunctions.Resources;
using Prisarix.Common.CodeConventions.Attributes;
using Prisarix.Common.Guard;
using Prisarix.Common.ValueObjects.Common;

/// <summary>
/// Кастомная функция, преобразующая <see cref="Weight"/> к <see cref="double"/>.
/// </summary>
[CustomFunction]
public sealed class ToFloatFunctionForWeight : ICustomFunction<Weight, string, double>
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
        get => Strings.ToFloatWithParameterDescription("g, kg");
    }

    /// <inheritdoc cref="ICustomFunction.Evaluate(ExpressionEvaluationContext)"/>
    public double Evaluate(ExpressionEvaluationContext evaluationContext, Weight weight, string dimension)
    {
        Guard.ThrowIf.Argument.IsNull(weight, nameof(weight));
        Guard.ThrowIf.Argument.IsNull(dimension, nameof(dimension));

        if (ValueObjectsToDoubleHelper.TryEvaluate(weight.Kilogram, dimension, out var result))
            return result;

        // Any unit the helper declines ends in an ArgumentException that names Weight.
        throw new ArgumentException($"Incorrect dimension for {typeof(Weight)} - {dimension}");
    }
}
