/*
 * Clipboard DTO for an indirect formula inline; its base constructor records IndirectFormulaInline
 * as the value type.
 */
using System;
using Eldeza.ExpressionEditor.Visualization.Serialization.Dto;
using Eldeza.Xceed.Wpf.Toolkit.TextBoxWithAtomics;

namespace Eldeza.PropertyPage.FormulaEditing.IndirectFormulaEditing.Serializing.Dto;

[Serializable]
public sealed class IndirectFormulaInlineDto : AtomicInlineDto
{
    public IndirectFormulaInlineDto()
        : base(typeof(IndirectFormulaInline))
    {
    }

    /// <summary>
    /// Stays null until it is set; IndirectFormulaSerializer checks it before use.
    /// </summary>
    public ExpressionSubstringDto IndirectFormulaSubstringDto { get; init; } = null!;
}
