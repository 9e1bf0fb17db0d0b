/*
 * Renders a condition substring as an inline whose colour reflects whether the substring has an
 * error, always using the atomic font weight.
 */
using System.Windows;
using Prisarix.Common.Guard;

#nullable disable

namespace Eldeza.ExpressionEditor.Visualization.Substring;

internal sealed class IndexedPropertyFilterConditionInline : ExpressionInlineBase
{
    public IndexedPropertyFilterConditionInline()
    {
    }

    /// <summary>
    /// Private, so brush and weight can only be chosen by Create.
    /// </summary>
    private IndexedPropertyFilterConditionInline(
        IExpressionSubstring substring,
        System.Windows.Media.Brush brush,
        FontWeight fontWeight)
        : base(substring, brush, fontWeight)
    {
    }

    internal static IndexedPropertyFilterConditionInline Create(IExpressionSubstring substring)
    {
        Guard.ThrowIf.Argument.IsNull(substring);
        // An erroneous substring gets ErrorForeground and any other gets AtomicForeground; the
        // font weight is the same in both cases.
        return new IndexedPropertyFilterConditionInline(
            substring,
            substring.HasError ? ErrorForeground : AtomicForeground,
            AtomicFontWeight);
    }
}
