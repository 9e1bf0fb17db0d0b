using Eldeza.ModelsRepository.DataProvider;

namespace Eldeza.ExpressionEditor.Visualization.Substring;

/// <summary>
/// Splits a stored property filter into pieces whose tokens refer to conditions by position.
/// </summary>
public interface IIndexedPropertyFilterSubstringSplitter
    : IExpressionToSubstringSplitter<IFilterExpression<PropertyFilterCondition>, IExpressionSubstring<PropertyFilterExpressionReferenceBuilder<int>>>
{
}
