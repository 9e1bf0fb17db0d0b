/*
 * Exposes a ToFloat expression function that converts an Area to a double in a unit chosen by the
 * caller; the description advertises m2 and mm2. Both arguments are null-checked first, area
 * before dimension, so if both are null the reported parameter is area. The Area itself is then
 * passed to ValueObjectsToDoubleHelper.TryEvaluate.
 */
namespace Eldeza.ExpressionEvaluator.CommonFunctions;

using System;
using Eldeza.ExpressionEvaluator.CommonFunctions.Resources;
using Prisarix.Common.CodeConventions.Attributes;
using Prisarix.Common.Guard;
using Prisarix.Common.ValueObjects.Common;

/// <summary>
/// Кастомная функция, преобразующая <see cref="Area"/> к <see cref="double"/>.
/// </summary>
[CustomFunction]
public sealed class ToFloatFunctionForArea : ICustomFunction<Area, string, double>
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
        get => Strings.ToFloatWithParameterDescription("m2, mm2");
    }

    /// <inheritdoc cref="ICustomFunction.Evaluate(ExpressionEvaluationContext)"/>
    public double Evaluate(ExpressionEvaluationContext evaluationContext, Area area, string dimension)
    {
        Guard.ThrowIf.Argument.IsNull(area, nameof(area));
        Guard.ThrowIf.Argument.IsNull(dimension, nameof(dimension));

        if (ValueObjectsToDoubleHelper.TryEvaluate(area, dimension, out var result))
            return result;

        // An unrecognised unit ends here with ArgumentException.
        throw new ArgumentException($"Incorrect dimension for {typeof(Area)} - {dimension}");
    }
}
