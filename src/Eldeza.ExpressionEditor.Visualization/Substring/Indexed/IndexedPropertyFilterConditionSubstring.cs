/*
 * Represents one filter condition inside an index-keyed property-filter expression, holding its
 * display text, an error flag and a non-negative serial number. When appended to a builder it
 * writes a placeholder in braces holding the builder's condition id for that serial number. It is
 * drawn through IndexedPropertyFilterConditionInline, which colours it according to HasError.
 */
using System.Windows.Documents;
using Prisarix.Common.Guard;

#nullable disable

namespace Eldeza.ExpressionEditor.Visualization.Substring.Indexed;

/// <inheritdoc />
internal sealed class IndexedPropertyFilterConditionSubstring
    : IExpressionSubstring<PropertyFilterExpressionReferenceBuilder<int>>
{
    /// <summary>
    /// Position of this condition within the filter, passed to the builder to look up or add its
    /// condition id.
    /// </summary>
    private readonly int _serialNumberInPropertyFilter;
    
    /// <inheritdoc />
    public IndexedPropertyFilterConditionSubstring(
        string text,
        int serialNumberInPropertyFilter,
        bool hasError)
    {
        Guard.ThrowIf.Argument.IsNull(text);
        // Negative serial numbers throw, so every placeholder refers to an index of zero or more.
        Guard.ThrowIf.Argument.Negative(serialNumberInPropertyFilter);
        Text = text;
        HasError = hasError;
        _serialNumberInPropertyFilter = serialNumberInPropertyFilter;
    }

    /// <inheritdoc />
    public void AddReferenceAndPlaceholder(
        PropertyFilterExpressionReferenceBuilder<int> referenceBuilder
    )
    {
        Guard.ThrowIf.Argument.IsNull(referenceBuilder);
        // The doubled braces are literal braces around the interpolated id; for example, an id of
        // 2 appends "{2}".
        referenceBuilder.Append(
            $"{{{referenceBuilder.AddOrFindConditionId(_serialNumberInPropertyFilter)}}}");
    }

    /// <inheritdoc />
    public string Text { get; }

    /// <inheritdoc />
    public bool HasError { get; }

    /// <inheritdoc />
    public Inline GetInline() => IndexedPropertyFilterConditionInline.Create(this);
}
