/*
 * Internal serializable inline DTO whose parameterless constructor passes the
 * ReferenceValueFormulaInline type to its AtomicInlineDto base. It wraps one substring DTO of any
 * derived kind.
 */
using Eldeza.Xceed.Wpf.Toolkit.TextBoxWithAtomics;

namespace Eldeza.ExpressionEditor.Visualization.Serialization.Dto;

[Serializable]
internal sealed class ReferenceValueFormulaInlineDto : AtomicInlineDto
{
    public ReferenceValueFormulaInlineDto() : base(typeof(ReferenceValueFormulaInline))
    {
    }

    public ExpressionSubstringDto ReferExpressionSubstringDto { get; init; }
}
