/*
 * Exposes a ToFloat expression function that converts a Pressure to a double; only pa is
 * advertised in the description.
 */
namespace Eldeza.ExpressionEvaluator.CommonFunctions;

using System;
using Eldeza.ExpressionEvaluator.CommonFunctions.Resources;
using Prisarix.Common.CodeConventions.Attributes;
using Prisarix.Common.Guard;
using Prisarix.Common.ValueObjects.Common;

/// <summary>
/// Кастомная функция, преобразующая <see cref="Pressure"/> к <see cref="double"/>.
/// </summary>
[CustomFunction]
public sealed class ToFloatFunctionForPressure : ICustomFunction<Pressure, string, double>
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
        get => Strings.ToFloatWithParameterDescription("pa");
    }

    /// <inheritdoc cref="ICustomFunction.Evaluate(ExpressionEvaluationContext)"/>
    public double Evaluate(ExpressionEvaluationContext evaluationContext, Pressure pressure, string dimension)
    {
        Guard.ThrowIf.Argument.IsNull(dimension, nameof(dimension));

        // TryEvaluate receives the Pressure directly and reports through its return value whether
        // it understood the unit text. On true, the converted value is returned as is, with no
        // rounding, unlike the ToString functions, which format to at most three decimals.
        if (ValueObjectsToDoubleHelper.TryEvaluate(pressure, dimension, out var result))
            return result;

        throw new ArgumentException($"Incorrect dimension for {typeof(Pressure)} - {dimension}");
    }
}
