/*
 * Serializable substring DTO that carries a Text value, settable only at initialization.
 */
namespace Eldeza.ExpressionEditor.Visualization.Serialization.Dto;

[Serializable]
public sealed class TextExpressionSubstringDto : ExpressionSubstringDto
{
    public string Text { get; init; }
}
