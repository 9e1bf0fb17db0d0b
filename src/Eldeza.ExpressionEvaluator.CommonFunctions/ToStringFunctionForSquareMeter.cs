/*
 * Exposes a ToString expression function that prints a SquareMeter in m2 or mm2. It uses the same
 * case-insensitive matching and three-decimal format as the Area version, but takes the
 * SquareMeter directly instead of a component of an Area, so only the unit is null-checked.
 */
namespace Eldeza.ExpressionEvaluator.CommonFunctions;

using System;
using Eldeza.ExpressionEvaluator.CommonFunctions.Resources;
using Prisarix.Common.CodeConventions.Attributes;
using Prisarix.Common.Guard;
using Prisarix.Common.InternationalSystemOfUnits;
using Prisarix.Common.InternationalSystemOfUnits.Access;

/// <summary>
/// Кастомная функция, преобразующая <see cref="SquareMeter"/> к <see cref="string"/>.
/// </summary>
[CustomFunction]
public sealed class ToStringFunctionForSquareMeter : ICustomFunction<SquareMeter, string, string>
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
    public string Evaluate(ExpressionEvaluationContext evaluationContext, SquareMeter squareMeter, string dimension)
    {
        Guard.ThrowIf.Argument.IsNull(dimension, nameof(dimension));

        // Units are tried in the order m2, then mm2. Because each comparison covers the whole
        // string, "mm2" never matches the first test, and text such as "m" matches neither.
        if (string.Equals(dimension, "m2", StringComparison.OrdinalIgnoreCase))
            return ValueObjectsAccess.SquareMeter.ValueInSquareMeter(squareMeter).ToString("0.###;-0.###;0");

        if (string.Equals(dimension, "mm2", StringComparison.OrdinalIgnoreCase))
            return ValueObjectsAccess.SquareMeter.ValueInSquareMillimeter(squareMeter).ToString("0.###;-0.###;0");

        throw new ArgumentException($"Incorrect dimension for {typeof(SquareMeter)} - {dimension}");
    }
}
