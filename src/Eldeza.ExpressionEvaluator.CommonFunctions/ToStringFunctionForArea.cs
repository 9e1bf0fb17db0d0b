/*
 * Exposes a ToString expression function that renders an Area as text in m2 or mm2. Unlike the
 * ToFloat functions, it does its own unit matching: it reads the SquareMeter component through
 * ValueObjectsAccess and formats the number with up to three decimals.
 */
namespace Eldeza.ExpressionEvaluator.CommonFunctions;

using System;
using Eldeza.ExpressionEvaluator.CommonFunctions.Resources;
using Prisarix.Common.CodeConventions.Attributes;
using Prisarix.Common.Guard;
using Prisarix.Common.InternationalSystemOfUnits.Access;
using Prisarix.Common.ValueObjects.Common;

/// <summary>
/// Кастомная функция, преобразующая <see cref="Area"/> к <see cref="string"/>.
/// </summary>
[CustomFunction]
public sealed class ToStringFunctionForArea : ICustomFunction<Area, string, string>
{
    /// <summary>
    /// Имя функции.
    /// </summary>
    public string Name => "ToString";

    /// <summary>
    /// Описание функции.
    /// </summary>
    public string Description => Strings.ToStringWithParameterDescription("m2, mm2");

    /// <inheritdoc cref="ICustomFunction.Evaluate(ExpressionEvaluationContext)"/>
    public string Evaluate(ExpressionEvaluationContext evaluationContext, Area area, string dimension)
    {
        Guard.ThrowIf.Argument.IsNull(area, nameof(area));
        Guard.ThrowIf.Argument.IsNull(dimension, nameof(dimension));

        // Matching ignores case, so "M2" is accepted. The section format drops trailing zeros, so
        // 12.5 becomes "12.5" and 3.14159 becomes "3.142". It uses the current culture's decimal
        // separator because no format provider is given.
        if (string.Equals(dimension, "m2", StringComparison.OrdinalIgnoreCase))
            return ValueObjectsAccess.SquareMeter.ValueInSquareMeter(area.SquareMeter).ToString("0.###;-0.###;0");

        if (string.Equals(dimension, "mm2", StringComparison.OrdinalIgnoreCase))
            return ValueObjectsAccess.SquareMeter.ValueInSquareMillimeter(area.SquareMeter).ToString("0.###;-0.###;0");

        throw new ArgumentException($"Incorrect dimension for {typeof(Area)} - {dimension}");
    }
}
