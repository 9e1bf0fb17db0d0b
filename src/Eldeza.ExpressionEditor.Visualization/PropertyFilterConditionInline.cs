/*
 * Atomic inline for a property filter condition. Create makes it red when the substring has an
 * error and blue otherwise, always bold, while the public parameterless form gives an empty
 * inline.
 */
using System.Windows;
using System.Windows.Media;
using Eldeza.ExpressionEditor.Visualization.Substring;

namespace Eldeza.ExpressionEditor.Visualization;

internal sealed class PropertyFilterConditionInline : ExpressionInlineBase
{
	public PropertyFilterConditionInline()
	{

	}
	private PropertyFilterConditionInline(IExpressionSubstring substring, Brush brush, FontWeight fontWeight) 
		: base(substring, brush, fontWeight)
	{

	}
	internal static PropertyFilterConditionInline Create(IExpressionSubstring substring) 
	{
		Guard.ThrowIf.Argument.IsNull(substring, nameof(substring)); 
		return new PropertyFilterConditionInline(substring, substring.HasError 
			? ErrorForeground : AtomicForeground, AtomicFontWeight); 
	}
}
