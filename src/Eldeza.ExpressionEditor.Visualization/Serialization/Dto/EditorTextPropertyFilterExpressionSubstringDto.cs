/*
 * Serializable substring DTO that carries a Text value, which can be set only at initialization.
 */
namespace Eldeza.ExpressionEditor.Visualization.Serialization.Dto;

[Serializable]
public sealed class EditorTextPropertyFilterExpressionSubstringDto : ExpressionSubstringDto
{
    public string Text { get; init; }
}
