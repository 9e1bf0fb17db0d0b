namespace Eldeza.ExpressionEvaluator.CommonFunctions;

using Eldeza.CommonValueObjects;

using Eldeza.ExpressionEvaluator.CommonFunctions.Resources;
using Prisarix.Common.CodeConventions.Attributes;
using Prisarix.Common.Guard;

/// <summary>
/// Кастомная функция, преобразующая <see cref="Color"/> к <see cref="string"/>.
/// </summary>
[CustomFunction]
public sealed class ToStringFunctionForColor : ICustomFunction<Color, string>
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
    public string Evaluate(ExpressionEvaluationContext evaluationContext, Color value)
    {
        // Null colour is refused rather than printed as empty text.
        Guard.ThrowIf.Argument.IsNull(value, nameof(value));

        // The colour's text form is defined by GetStringFromColor.
        return ToStringHelper.GetStringFromColor(value);
    }
}
