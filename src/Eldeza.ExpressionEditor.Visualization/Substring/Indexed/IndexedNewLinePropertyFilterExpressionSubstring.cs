namespace Eldeza.ExpressionEditor.Visualization.Substring.Indexed;

/// <summary>
/// A line break that index-keyed property-filter builders receive as a substring.
/// </summary>
internal sealed class IndexedNewLinePropertyFilterExpressionSubstring
    : NewLineExpressionSubstring<PropertyFilterExpressionReferenceBuilder<int>>
{
}
