/*
 * Inline element that draws one mask substring in the editor. It uses the error foreground when
 * the substring reports an error and the atomic foreground otherwise, with the atomic font weight
 * in both cases.
 */
using Eldeza.ExpressionEditor.Visualization;
using Eldeza.ExpressionEditor.Visualization.Substring;

namespace Eldeza.IfcMapping.Visualization.Implementation.MaskEditing
{
	internal sealed class IfcMaskInline : ExpressionInlineBase
	{
		public IfcMaskInline()
		{
		}

		public IfcMaskInline(IExpressionSubstring substring)
			: base(substring, substring.HasError ? ErrorForeground : AtomicForeground, AtomicFontWeight)
		{
			Guard.ThrowIf.Argument.IsNull(substring, nameof(substring));
		}
	}
}
