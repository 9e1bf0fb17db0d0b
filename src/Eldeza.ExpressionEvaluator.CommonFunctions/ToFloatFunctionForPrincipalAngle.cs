/*
 * Exposes a ToFloat expression function for PrincipalAngle that mirrors the Angle version: the
 * same rad and deg description, the same helper and the same exception for an unknown unit.
 */
namespace Eldeza.ExpressionEvaluator.CommonFunctions;

using System;
using Eldeza.ExpressionEvaluator.CommonFunctions.Resources;
using Prisarix.Common.CodeConventions.Attributes;
using Prisarix.Common.Guard;
using Prisarix.Common.ValueObjects.Common;

/// <summary>
/// Кастомная функция, преобразующая <see cref="PrincipalAngle"/> к <see cref="double"/>.
/// </summary>
[CustomFunction]
public sealed class ToFloatFunctionForPrincipalAngle : ICustomFunction<PrincipalAngle, string, double>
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
    public double Evaluate(ExpressionEvaluationContext evaluationContext, PrincipalAngle angle, string dimension)
    {
        Guard.ThrowIf.Argument.IsNull(dimension, nameof(dimension));

        // The PrincipalAngle is passed whole to TryEvaluate, which chooses the conversion from the
        // unit text. A false result means the text matched no unit the helper accepts for this
        // type, and control falls through to the throw.
        if (ValueObjectsToDoubleHelper.TryEvaluate(angle, dimension, out var result))
            return result;

        throw new ArgumentException($"Incorrect dimension for {typeof(PrincipalAngle)} - {dimension}");
    }
}
