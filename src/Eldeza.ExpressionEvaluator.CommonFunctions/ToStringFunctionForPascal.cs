/*
 * Exposes a ToString expression function that prints a Pascal value in pa, the only unit it
 * recognises. The number is read through ValueObjectsAccess.Pascal and formatted with at most
 * three decimals, and any other unit text, such as "kPa", raises ArgumentException.
 */
namespace Eldeza.ExpressionEvaluator.CommonFunctions;

using System;
using Eldeza.ExpressionEvaluator.CommonFunctions.Resources;
using Prisarix.Common.CodeConventions.Attributes;
using Prisarix.Common.Guard;
using Prisarix.Common.InternationalSystemOfUnits;
using Prisarix.Common.InternationalSystemOfUnits.Access;

/// <summary>
/// Кастомная функция, преобразующая <see cref="Pascal"/> к <see cref="string"/>.
/// </summary>
[CustomFunction]
public sealed class ToStringFunctionForPascal : ICustomFunction<Pascal, string, string>
{
    /// <summary>
    /// Имя функции.
    /// </summary>
    public string Name => "ToString";

    /// <summary>
    /// Описание функции.
    /// </summary>
    public string Description => Strings.ToStringWithParameterDescription("pa");

    /// <inheritdoc cref="ICustomFunction.Evaluate(ExpressionEvaluationContext)"/>
    public string Evaluate(ExpressionEvaluationContext evaluationContext, Pascal value, string dimension)
    {
        Guard.ThrowIf.Argument.IsNull(dimension, nameof(dimension));

        // "PA" and "Pa" both match because the comparison is ordinal and ignores case.
        if (string.Equals(dimension, "pa", StringComparison.OrdinalIgnoreCase))
            return ValueObjectsAccess.Pascal.ValueInPascal(value).ToString("0.###;-0.###;0");

        throw new ArgumentException($"Incorrect dimension for {typeof(Pascal)} - {dimension}");
    }
}
