/*
 * WPF inline that shows one formula substring in the atomic font weight. It is drawn in the error
 * brush when the substring reports an error, and in the atomic brush otherwise.
 */
using Eldeza.ExpressionEditor.Visualization;
using Eldeza.ExpressionEditor.Visualization.Substring;
using System.Windows;
using System.Windows.Documents;
using System.Windows.Media;
#nullable enable
namespace Eldeza.PropertyPage.FormulaEditing.IndirectFormulaEditing
{
    /// <summary>Inline of a formula substring.</summary>
    public sealed class IndirectFormulaInline : ExpressionInlineBase
    {
        public IndirectFormulaInline()
        {
        }

        internal static IndirectFormulaInline Create(IExpressionSubstring substring)
        {
            Guard.ThrowIf.Argument.IsNull(substring, nameof(substring));

            // The brush is chosen once, when the inline is created.
            var brush = substring.HasError ? ErrorForeground : AtomicForeground;
            return new IndirectFormulaInline(substring, brush, AtomicFontWeight);
        }

        private IndirectFormulaInline(IExpressionSubstring substring, Brush brush, FontWeight fontWeight)
            : base(substring, brush, fontWeight)
        {
        }
    }
}
