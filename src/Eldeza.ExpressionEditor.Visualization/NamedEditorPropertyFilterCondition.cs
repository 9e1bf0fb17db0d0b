/*
 * Condition id paired with its display text and error flag.
 */
namespace Eldeza.ExpressionEditor.Visualization;

public readonly record struct NamedEditorPropertyFilterCondition(ExpressionConditionId ConditionId,
	string Name, bool HasError);
