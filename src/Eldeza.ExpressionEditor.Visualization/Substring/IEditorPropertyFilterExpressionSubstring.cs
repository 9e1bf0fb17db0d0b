namespace Eldeza.ExpressionEditor.Visualization.Substring;

/// <summary>
/// A piece of a property filter expression in the editor, whose tokens refer to conditions by id.
/// </summary>
public interface IEditorPropertyFilterExpressionSubstring : IExpressionSubstring<PropertyFilterExpressionReferenceBuilder<ExpressionConditionId>>
{
}
