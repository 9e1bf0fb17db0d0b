/*
 * Exposes a ToFloat expression function that takes a LinearWeight plus two unit strings, one for
 * weight and one for length, and returns a double. The KilogramPerMeter component, not the
 * LinearWeight itself, goes to the two-unit TryEvaluate overload, with the weight unit before the
 * length unit.
 */
namespace Eldeza.ExpressionEvaluator.CommonFunctions;

using System;
using Eldeza.ExpressionEvaluator.CommonFunctions.Resources;
using Prisarix.Common.CodeConventions.Attributes;
using Prisarix.Common.Guard;
using Prisarix.Common.ValueObjects.Common;

/// <summary>
/// Кастомная функция, преобразующая <see cref="LinearWeight"/> к <see cref="double"/>.
/// </summary>
[CustomFunction]
public sealed class ToFloatFunctionForLinearWeight : ICustomFunction<LinearWeight, string, string, double>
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
        get => Strings.ToFloatWithTwoParametersDescription("kg, g", "m, mm");
    }

    /// <inheritdoc cref="ICustomFunction.Evaluate(ExpressionEvaluationContext)"/>
    public double Evaluate(ExpressionEvaluationContext evaluationContext, LinearWeight linearWeight, string weightDimension, string lengthDimension)
    {
        // Checks run length unit, weight unit, then value, so when several are null the error
        // names lengthDimension.
        Guard.ThrowIf.Argument.IsNull(lengthDimension, nameof(lengthDimension));
        Guard.ThrowIf.Argument.IsNull(weightDimension, nameof(weightDimension));
        Guard.ThrowIf.Argument.IsNull(linearWeight, nameof(linearWeight));

        if (ValueObjectsToDoubleHelper.TryEvaluate(linearWeight.KilogramPerMeter, weightDimension, lengthDimension, out var result))
            return result;

        // Both units appear in the message because the helper only returns true or false and
        // cannot say which unit it rejected.
        throw new ArgumentException($"Incorrect dimension for {typeof(LinearWeight)} - {weightDimension}, {lengthDimension}");
    }
}
