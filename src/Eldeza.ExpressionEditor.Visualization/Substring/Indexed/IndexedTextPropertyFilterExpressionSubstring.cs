/*
 * A plain text substring for index-keyed property-filter builders: it appends its text verbatim,
 * renders as a Run and never reports an error.
 */
using Prisarix.Common.Guard;

#nullable disable

namespace Eldeza.ExpressionEditor.Visualization.Substring.Indexed;

/// <inheritdoc />
internal sealed class IndexedTextPropertyFilterExpressionSubstring
    : TextExpressionSubstring<PropertyFilterExpressionReferenceBuilder<int>>
{
    /// <inheritdoc />
    public IndexedTextPropertyFilterExpressionSubstring(string text) : base(text)
    {
        Guard.ThrowIf.Argument.IsNull(text);
    }
}
