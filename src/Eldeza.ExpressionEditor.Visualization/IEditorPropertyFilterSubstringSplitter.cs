using Eldeza.ExpressionEditor.Visualization.Substring;
using Eldeza.ModelsRepository.DataProvider;

namespace Eldeza.ExpressionEditor.Visualization;

/// <summary>
/// Splits an edited property filter expression into pieces whose tokens refer to conditions by id.
/// </summary>
public interface IEditorPropertyFilterSubstringSplitter
    : IExpressionToSubstringSplitter<IFilterExpression<EditorPropertyFilterCondition>, IExpressionSubstring<PropertyFilterExpressionReferenceBuilder<ExpressionConditionId>>>
{
}
