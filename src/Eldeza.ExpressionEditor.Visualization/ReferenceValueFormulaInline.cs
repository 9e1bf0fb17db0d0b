/*
 * An inline that shows one formula substring, coloured by whether that substring reports an error.
 */
using Eldeza.ExpressionEditor.Visualization.Substring;
using System.Windows;
using System.Windows.Media;

namespace Eldeza.ExpressionEditor.Visualization
{
    /// <summary>
    /// Инлайн формулы
    /// </summary>
    public sealed class ReferenceValueFormulaInline : ExpressionInlineBase
    {
        /// <summary>
        /// Создать экземпляр для использования в WPF (конструктор без параметров)
        /// </summary>
        public ReferenceValueFormulaInline()
        {
        }

        /// <summary>
        /// Used only by Create, which picks the brush and font weight.
        /// </summary>
        private ReferenceValueFormulaInline(IExpressionSubstring substring, Brush brush, FontWeight fontWeight)
            : base(substring, brush, fontWeight)
        {
        }

        internal static ReferenceValueFormulaInline Create(IExpressionSubstring substring)
        {
            Guard.ThrowIf.Argument.IsNull(substring);

            // Substrings with HasError get ErrorForeground and all others get AtomicForeground;
            // the weight is AtomicFontWeight in both cases.
            return new ReferenceValueFormulaInline(substring, substring.HasError ? ErrorForeground : AtomicForeground, AtomicFontWeight);
        }
    }
}
