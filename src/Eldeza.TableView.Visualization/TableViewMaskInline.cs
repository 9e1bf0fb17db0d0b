/*
 * Atomic inline for one mask substring, coloured according to whether the substring reports an
 * error.
 */
using System.Windows;
using System.Windows.Media;
using Eldeza.ExpressionEditor.Visualization;
using Eldeza.ExpressionEditor.Visualization.Substring;
using Eldeza.TableView.Visualization.Substrings;

namespace Eldeza.TableView.Visualization;

public sealed class TableViewMaskInline : ExpressionInlineBase
{
    public TableViewMaskInline()
    {
    }

    /// <summary>
    /// This constructor is private, so callers must go through Create, which picks the colour.
    /// </summary>
    private TableViewMaskInline(IExpressionSubstring substring, Brush brush, FontWeight fontWeight) : base(substring, brush, fontWeight)
    {
    }

    /// <summary>
    /// Creates new <see cref="TableViewMaskInline"/>.
    /// </summary>
    /// <param name="substring"><see cref="IExpressionSubstring"/> represents inline.</param>
    internal static TableViewMaskInline Create(IExpressionSubstring substring)
    {
        Guard.ThrowIf.Argument.IsNull(substring);
        // Substrings with HasError get ErrorForeground and all others get AtomicForeground. The
        // font weight is AtomicFontWeight in both cases, so only the colour marks an error.
        return new TableViewMaskInline(
            substring,
            substring.HasError ? ErrorForeground : AtomicForeground,
            AtomicFontWeight);
    }
}
