namespace Eldeza.ExpressionEvaluator.CommonFunctions;

using Eldeza.ExpressionEvaluator.CommonFunctions.Resources;
using Prisarix.Common.CodeConventions.Attributes;

/// <summary>
/// Кастомная функция, преобразующая <see cref="double"/> к <see cref="string"/>.
/// </summary>
[CustomFunction]
public sealed class ToStringFunctionForDouble : ICustomFunction<double, string>
{
    /// <summary>
    /// Имя функции.
    /// </summary>
    public string Name => "ToString";

    /// <summary>
    /// Описание функции.
    /// </summary>
    public string Description
    {
        // Takes no unit parameter; the number is printed as is.
        get => Strings.ToStringDescription;
    }

    /// <inheritdoc cref="ICustomFunction.Evaluate(ExpressionEvaluationContext)"/>
    public string Evaluate(ExpressionEvaluationContext evaluationContext, double value)
    {
        // At most three decimals, no trailing zeros: 3.14159 gives "3.142", 2.0 gives "2", and
        // -0.0004 gives "0".
        return value.ToString("0.###;-0.###;0");
    }
}
