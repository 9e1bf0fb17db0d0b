namespace Eldeza.ExpressionEvaluator.CommonFunctions;

using Eldeza.ExpressionEvaluator.CommonFunctions.Resources;
using Prisarix.Common.CodeConventions.Attributes;

/// <summary>
/// Кастомная функция, преобразующая <see cref="int"/> к <see cref="string"/>.
/// </summary>
[CustomFunction]
public sealed class ToStringFunctionForInt : ICustomFunction<int, string>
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
    public string Evaluate(ExpressionEvaluationContext evaluationContext, int value)
    {
        // Uses the current culture's default integer format.
        return value.ToString();
    }
}
