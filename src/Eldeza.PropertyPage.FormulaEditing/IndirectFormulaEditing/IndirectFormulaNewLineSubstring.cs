/*
 * Line-break piece of an indirect formula, using the shared new-line base.
 */
using Eldeza.ExpressionEditor.Visualization.Substring;
#nullable enable
namespace Eldeza.PropertyPage.FormulaEditing.IndirectFormulaEditing
{
    internal sealed class IndirectFormulaNewLineSubstring : NewLineExpressionSubstring<IndirectFormulaReferenceBuilder>, IIndirectFormulaSubstring
    {
    }
}
