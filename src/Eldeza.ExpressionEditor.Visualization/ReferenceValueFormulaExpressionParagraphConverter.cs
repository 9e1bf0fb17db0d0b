/*
 * Supplies the two substring factories that ExpressionParagraphConverterBase needs to produce
 * reference-value-formula substrings: one for line breaks and one for text runs.
 */
using Eldeza.Core.Container.Attributes;
using Eldeza.Core.Container.LifetimeScopes;

namespace Eldeza.ExpressionEditor.Visualization
{
    /// <summary>
    /// Конвертер абзацев тестового документа в формулу значения
    /// </summary>
    [InstancePerRequest(typeof(IApplicationLifetimeTag))]
    internal sealed class ReferenceValueFormulaExpressionParagraphConverter : ExpressionParagraphConverterBase<Substring.IReferenceValueFormulaSubstring>
    {
        /// <inheritdoc/>
        protected override Substring.IReferenceValueFormulaSubstring CreateNewLineSubstring()
        {
            // Each call returns a new line-break substring instance.
            return new Substring.ReferenceValueFormulaNewLineSubstring();
        }

        /// <inheritdoc/>
        protected override Substring.IReferenceValueFormulaSubstring CreateTextSubstring(string text)
        {
            // A null text is refused before a text substring is built.
            Guard.ThrowIf.Argument.IsNull(text);

            return new Substring.ReferenceValueFormulaTextSubstring(text);
        }
    }
}
