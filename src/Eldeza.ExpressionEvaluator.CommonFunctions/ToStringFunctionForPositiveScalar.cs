namespace Eldeza.ExpressionEvaluator.CommonFunctions;

using Eldeza.ExpressionEvaluator.CommonFunctions.Resources;
using Prisarix.Common.CodeConventions.Attributes;
using Prisarix.Common.InternationalSystemOfUnits;

/// <summary>
/// Кастомная функция, преобразующая <see cref="PositiveScalar"/> к <see cref="string"/>.
/// </summary>
[CustomFunction]
public sealed class ToStringFunctionForPositiveScalar : ICustomFunction<PositiveScalar, string>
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
    public string Evaluate(ExpressionEvaluationContext evaluationContext, PositiveScalar value)
    {
        // Same format as the other scalars; a tiny positive value may still print "0".
        return ((double)value).ToString("0.###;-0.###;0");
    }
}
