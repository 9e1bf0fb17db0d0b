namespace Eldeza.ExpressionEvaluator.CommonFunctions;

using Eldeza.ExpressionEvaluator.CommonFunctions.Resources;
using Prisarix.Common.CodeConventions.Attributes;
using Prisarix.Common.InternationalSystemOfUnits;

/// <summary>
/// Кастомная функция, преобразующая <see cref="ZeroToOneScalar"/> к <see cref="string"/>.
/// </summary>
[CustomFunction]
public sealed class ToStringFunctionForZeroToOneScalar : ICustomFunction<ZeroToOneScalar, string>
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
    public string Evaluate(ExpressionEvaluationContext evaluationContext, ZeroToOneScalar value)
    {
        // Values lie between zero and one, so 0.3333 prints "0.333".
        return ((double)value).ToString("0.###;-0.###;0");
    }
}
