/*
 * Exposes a ToFloat expression function that returns a Speed as a double in length-per-time units
 * chosen by two strings, advertised as mm, m or km over s or h. The two-unit helper converts the
 * MeterPerSecond component.
 */
namespace Eldeza.ExpressionEvaluator.CommonFunctions;

using System;
using Eldeza.ExpressionEvaluator.CommonFunctions.Resources;
using Prisarix.Common.CodeConventions.Attributes;
using Prisarix.Common.Guard;
using Prisarix.Common.ValueObjects.Common;

/// <summary>
/// Кастомная функция, преобразующая <see cref="Speed"/> к <see cref="double"/>.
/// </summary>
[CustomFunction]
public sealed class ToFloatFunctionForSpeed : ICustomFunction<Speed, string, string, double>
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
        get => Strings.ToFloatWithTwoParametersDescription("mm, m, km", "s, h");
    }

    /// <inheritdoc cref="ICustomFunction.Evaluate(ExpressionEvaluationContext)"/>
    public double Evaluate(ExpressionEvaluationContext evaluationContext, Speed speed, string lengthDimension, string timeDimension)
    {
        // The time unit is checked before the length unit, so if both are null the error names
        // timeDimension.
        Guard.ThrowIf.Argument.IsNull(timeDimension, nameof(timeDimension));
        Guard.ThrowIf.Argument.IsNull(lengthDimension, nameof(lengthDimension));

        // The helper receives the length unit first and the time unit second, the reverse of the
        // null-check order.
        if (ValueObjectsToDoubleHelper.TryEvaluate(speed.MeterPerSecond, lengthDimension, timeDimension, out var result))
            return result;

        throw new ArgumentException($"Incorrect dimension for {typeof(Speed)} - {lengthDimension}, {timeDimension}");
    }
}
