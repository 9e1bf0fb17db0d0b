/*
 * Literal text piece of an indirect formula. Null text is rejected by the guard after the base
 * constructor has run.
 */
using Eldeza.ExpressionEditor.Visualization.Substring;

namespace Eldeza.PropertyPage.FormulaEditing.IndirectFormulaEditing
{
    internal sealed class IndirectFormulaTextSubstring : TextExpressionSubstring<IndirectFormulaReferenceBuilder>, IIndirectFormulaSubstring
    {
        public IndirectFormulaTextSubstring(string text)
            : base(text)
        {
            Guard.ThrowIf.Argument.IsNull(text, nameof(text));
        }
    }
}
