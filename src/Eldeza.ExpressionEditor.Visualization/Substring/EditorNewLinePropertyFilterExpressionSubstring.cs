using Eldeza.Core.Container;
using Eldeza.Core.Container.Attributes;
using Eldeza.Core.Container.LifetimeScopes;
using Eldeza.Functional;

namespace Eldeza.ExpressionEditor.Visualization.Substring;

#pragma warning disable SA1649
/// <summary>
/// Строка переноса формулы редактора.
/// </summary>
internal sealed class EditorNewLinePropertyFilterExpressionSubstring : NewLineExpressionSubstring<PropertyFilterExpressionReferenceBuilder<ExpressionConditionId>>, IEditorPropertyFilterExpressionSubstring
#pragma warning restore SA1649
{
}
/// <summary>
/// Создатель строки переноса формулы редактора.
/// </summary>
[InstancePerRequest(typeof(IProjectLifetimeTag))]
internal sealed class EditorNewLinePropertyFilterExpressionSubstringCreator : IExpressionSubstringCreator<None, EditorNewLinePropertyFilterExpressionSubstring>
{
	/// <summary>
	/// Создает EditorNewLinePropertyFilterExpressionSubstring.
	/// </summary>
	/// <param name="text">Перенос строки.</param>
	/// <returns>Строка переноса.</returns>
	public EditorNewLinePropertyFilterExpressionSubstring Create(None text)
	{
		// The None argument carries no data, so every call yields an equivalent, independent
		// line-break piece with nothing to validate.
		return new EditorNewLinePropertyFilterExpressionSubstring();
	}

	/// <summary>
	/// Создает EditorNewLinePropertyFilterExpressionSubstring с ошибкой.
	/// </summary>
	/// <param name="condition">Перенос строки.</param>
	/// <returns>Строка переноса.</returns>
	public EditorNewLinePropertyFilterExpressionSubstring CreateWithError(None condition)
	{
		// A line break has no content that can be invalid, so the error variant builds the same
		// piece as Create and no error flag is set here.
		return new EditorNewLinePropertyFilterExpressionSubstring();
	}
}
