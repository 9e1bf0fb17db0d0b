/*
 * Specialises the filter splitter for editor property filters. The base class cuts the format
 * string into text, newline and condition pieces, and this class turns each condition and its
 * converted text into a piece through the injected creator. That piece carries the condition id,
 * the text as its name and whether the condition HasError, so incomplete conditions can be marked.
 */
using Eldeza.Core.Container.Attributes;
using Eldeza.Core.Container.LifetimeScopes;
using Eldeza.ExpressionEditor.Visualization.Substring;
using Eldeza.Functional;
using Eldeza.ModelsRepository.DataProvider;

namespace Eldeza.ExpressionEditor.Visualization;

[InstancePerRequestAttribute(typeof(IProjectLifetimeTag))]
internal sealed class EditorPropertyFilterSubstringSplitter :
	FilterExpressionSubstringSplitterBase<IFilterExpression<EditorPropertyFilterCondition>,
		EditorPropertyFilterCondition,
		IExpressionSubstring<PropertyFilterExpressionReferenceBuilder<ExpressionConditionId>>>,
	IEditorPropertyFilterSubstringSplitter
{
	private readonly IExpressionSubstringCreator<NamedEditorPropertyFilterCondition,
		EditorPropertyFilterConditionSubstring> _substringCreator;

	public EditorPropertyFilterSubstringSplitter(IPropertyFilterConditionToStringConverter converter,
		IExpressionSubstringCreator<None, EditorNewLinePropertyFilterExpressionSubstring> newLineSubstringCreator,
		IExpressionSubstringCreator<string, EditorTextPropertyFilterExpressionSubstring> textSubstringCreator,
		IExpressionSubstringCreator<NamedEditorPropertyFilterCondition,
			EditorPropertyFilterConditionSubstring> substringCreator)
		: base(converter, newLineSubstringCreator, textSubstringCreator)
	{
		// All four dependencies must be non-null; the base constructor also checks its three.
		Guard.ThrowIf.Argument.IsNull(
			substringCreator, nameof(substringCreator));
		Guard.ThrowIf.Argument.IsNull(converter, nameof(converter));
		Guard.ThrowIf.Argument.IsNull(textSubstringCreator, nameof(textSubstringCreator));
		Guard.ThrowIf.Argument.IsNull(newLineSubstringCreator, nameof(newLineSubstringCreator));
		_substringCreator = substringCreator;
	}

	protected override
		IExpressionSubstring<PropertyFilterExpressionReferenceBuilder<ExpressionConditionId>>
		CreateSubstring(EditorPropertyFilterCondition condition, string conditionText, int index)
	{
		Guard.ThrowIf.Argument.IsNull(conditionText, nameof(conditionText));
		Guard.ThrowIf.Argument.IsNull(condition, nameof(condition));
		// The serial index goes unused here, because ConditionId identifies the condition.
		// HasError flags a missing operator or a blank formula.
		return _substringCreator.Create(new NamedEditorPropertyFilterCondition(condition.ConditionId,
			conditionText, condition.HasError()));
	}
}
