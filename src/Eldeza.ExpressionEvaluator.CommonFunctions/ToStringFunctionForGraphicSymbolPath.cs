namespace Eldeza.ExpressionEvaluator.CommonFunctions;

using Eldeza.ExpressionEvaluator.CommonFunctions.Resources;
using Eldeza.CommonValueObjects;
using Prisarix.Common.CodeConventions.Attributes;
using Prisarix.Common.Guard;

/// <summary>
/// Кастомная функция, преобразующая <see cref="GraphicSymbolPath"/> к <see cref="string"/>.
/// </summary>
[CustomFunction]
public sealed class ToStringFunctionForGraphicSymbolPath : ICustomFunction<GraphicSymbolPath, string>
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
    public string Evaluate(ExpressionEvaluationContext evaluationContext, GraphicSymbolPath value)
    {
        // Null is refused before reading Filename.
        Guard.ThrowIf.Argument.IsNull(value, nameof(value));
        // Only the file name is returned; the rest of the path object is not part of the text.
        return value.Filename;
    }
}
