/*
 * Exposes a ToFloat expression function for a Kilogram value that returns a double in the unit
 * given as text; the description lists g and kg.
 */
namespace Eldeza.ExpressionEvaluator.CommonFunctions;

using System;
using Eldeza.ExpressionEvaluator.CommonFunctions.Resources;
using Prisarix.Common.CodeConventions.Attributes;
using Prisarix.Common.Guard;
using Prisarix.Common.InternationalSystemOfUnits;

/// <summary>
/// Кастомная функция, преобразующая <see cref="Kilogram"/> к <see cref="double"/>.
/// </summary>
[CustomFunction]
public sealed class ToFloatFunctionForKilogram : ICustomFunction<Kilogram, string, double>
{
    /// <summary>
    /// Имя функции.
    /// </summary>
    public string Name => "ToFloat";

    /// <summary>
    /// Описание функции.
    /// </summary>
    public string Description => Strings.ToFloatWithParameterDescription("g, kg");

    /// <inheritdoc cref="ICustomFunction.Evaluate(ExpressionEvaluationContext)"/>
    public double Evaluate(ExpressionEvaluationContext evaluationContext, Kilogram kilogram, string dimension)
    {
        Guard.ThrowIf.Argument.IsNull(dimension, nameof(dimension));

        // TryEvaluate does the conversion, and its boolean result decides the path: true returns
        // the converted number, while false falls through to the ArgumentException below, which
        // names the type and the rejected unit.
        if (ValueObjectsToDoubleHelper.TryEvaluate(kilogram, dimension, out var result))
            return result;

        throw new ArgumentException($"Incorrect dimension for {typeof(Kilogram)} - {dimension}");
    }
}
