namespace Eldeza.ExpressionEvaluator.CommonFunctions;

using Eldeza.ExpressionEvaluator.CommonFunctions.Resources;
using Prisarix.Common.CodeConventions.Attributes;
using Prisarix.Common.InternationalSystemOfUnits;

/// <summary>
/// Кастомная функция, преобразующая <see cref="NonNegativeScalar"/> к <see cref="string"/>.
/// </summary>
[CustomFunction]
public sealed class ToStringFunctionForNonNegativeScalar : ICustomFunction<NonNegativeScalar, string>
{
    /// <summary>
    /// Имя функции.
    /// </summary>
    public string Name => "ToString";

    /// <summary>
    /// Описание функции.
    /// </summary>
    public string Description => Strings.ToStringDescription;

    /// <inheritdoc cref="ICustomFunction.Evaluate(ExpressionEvaluationContext)"/>
    public string Evaluate(ExpressionEvaluationContext evaluationContext, NonNegativeScalar value)
    {
        // Cast to double then the shared three-decimal format: 1.23456 prints "1.235".
        return ((double)value).ToString("0.###;-0.###;0");
    }
}
