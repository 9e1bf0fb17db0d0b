/*
 * Serializable inline DTO whose parameterless constructor passes the PropertyFilterConditionInline
 * type to its AtomicInlineDto base. It wraps one substring DTO of any derived kind.
 */
using Eldeza.Xceed.Wpf.Toolkit.TextBoxWithAtomics;

namespace Eldeza.ExpressionEditor.Visualization.Serialization.Dto;

[Serializable]
public sealed class PropertyFilterConditionInlineDto : AtomicInlineDto
{
    public PropertyFilterConditionInlineDto() : base(typeof(PropertyFilterConditionInline))
    {
    }

    public ExpressionSubstringDto ExpressionSubstringDto { get; init; }
}
