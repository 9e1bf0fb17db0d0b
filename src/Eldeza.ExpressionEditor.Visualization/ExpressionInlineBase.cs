/*
 * Base for atomic expression inlines in the WPF editor. Each one wraps the substring it displays,
 * starts blue and bold, and can switch to red to show an error.
 */
using System.Windows;
using System.Windows.Media;
using Eldeza.ExpressionEditor.Visualization.Substring;

namespace Eldeza.ExpressionEditor.Visualization;

public abstract class ExpressionInlineBase : Eldeza.Xceed.Wpf.Toolkit.TextBoxWithAtomics.AtomicInline
{
	protected static readonly Brush AtomicForeground = Brushes.Blue;
	protected static readonly Brush ErrorForeground = Brushes.Red;
	protected static readonly FontWeight AtomicFontWeight = FontWeights.Bold;

	protected ExpressionInlineBase()
		: base(string.Empty, AtomicForeground, AtomicFontWeight)
	{
		// The parameterless form wraps an empty text substring, which makes IsEmpty true.
		Substring = new SimpleTextExpressionSubstring(string.Empty);
	}

	protected ExpressionInlineBase(IExpressionSubstring substring, Brush brush, FontWeight fontWeight)
		: base(substring.Text, brush, fontWeight)
	{
		Guard.ThrowIf.Argument.IsNull(brush, nameof(brush));
		Guard.ThrowIf.Argument.IsNull(substring, nameof(substring));
		Substring = substring;
	}

	public IExpressionSubstring Substring { get; }
	public bool IsEmpty => Substring.Text.Length == 0;

	public void ChangeForeground(bool hasError)
	{
		// Only the brush changes; the font weight stays as set at construction.
		SetForeground(hasError ? ErrorForeground : AtomicForeground);
	}
}
