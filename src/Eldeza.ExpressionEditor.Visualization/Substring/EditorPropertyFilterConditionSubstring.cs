using System.Windows.Documents;
using Eldeza.Core.Container.Attributes;
using Eldeza.Core.Container.LifetimeScopes;
using Eldeza.Functional;
using Prisarix.Common.Guard;

namespace Eldeza.ExpressionEditor.Visualization.Substring;

#pragma warning disable SA1649
/// <summary>
/// Переменная выражения условия редактора.
/// </summary>
internal sealed class EditorPropertyFilterConditionSubstring : IEditorPropertyFilterExpressionSubstring
#pragma warning restore SA1649
{
	public EditorPropertyFilterConditionSubstring(ExpressionConditionId conditionId, string text, bool hasError)
	{
		// Text is what the editor shows and must never be null; an empty string is still accepted.
		Guard.ThrowIf.Argument.IsNull(text, nameof(text));
		Text = text;
		HasError = hasError;
		ConditionId = conditionId;
	}

	/// <summary>
	/// См. <see cref="Substring.IExpressionSubstring.Text"/>.
	/// </summary>
	public string Text
	{
		get;
	}

	/// <summary>
	/// См. <see cref="Substring.IExpressionSubstring.HasError"/>.
	/// </summary>
	public bool HasError
	{
		// Unlike Text and ConditionId, the error flag stays settable after construction so a piece
		// can be marked or cleared later.
		get; set;
	}

	/// <summary>
	/// Идентификатор условия.
	/// </summary>
	public ExpressionConditionId ConditionId
	{
		get;
	}

	/// <summary>
	/// См. <see cref="IExpressionSubstring.GetInline"/>.
	/// </summary>
	/// <returns>Inline строки.</returns>
	public Inline GetInline()
	{
		return PropertyFilterConditionInline.Create(this);
	}

	/// <summary>
	/// Добавляет в построитель выражения ссылки и заполнитель, при использовании выражения.
	/// </summary>
	/// <param name="referenceBuilder">Построитель выражения.</param>
	public void AddReferenceAndPlaceholder(PropertyFilterExpressionReferenceBuilder<ExpressionConditionId> referenceBuilder)
	{
		// Placeholder order follows the builder's index table, so a null builder must fail before
		// any text is appended.
		Guard.ThrowIf.Argument.IsNull(referenceBuilder, nameof(referenceBuilder));
		// Repeated uses of one condition share an index: the first call for a condition might
		// return 0, and a later call for the same id returns 0 again.
		var conditionIdIndex = referenceBuilder.AddOrFindConditionId(ConditionId);
		// Doubled braces escape in the interpolated string, so index 2 appends the text {2}.
		referenceBuilder.Append($"{{{conditionIdIndex}}}");
	}
}
/// <summary>
/// Создатель переменной выражения условия редактора.
/// </summary>
[InstancePerRequest(typeof(IProjectLifetimeTag))]
internal sealed class EditorPropertyFilterConditionSubstringCreator : IExpressionSubstringCreator<NamedEditorPropertyFilterCondition, EditorPropertyFilterConditionSubstring>
{
	/// <summary>
	/// Создает EditorPropertyFilterConditionSubstring.
	/// </summary>
	/// <param name="condition">Определение переменной.</param>
	/// <returns>Переменная.</returns>
	public EditorPropertyFilterConditionSubstring Create(NamedEditorPropertyFilterCondition condition)
	{
		// The name is shown in square brackets, so a condition named Width displays as [Width];
		// the id, not the name, goes into the reference builder.
		return new EditorPropertyFilterConditionSubstring(condition.ConditionId, $"[{condition.Name}]", false);
	}

	/// <summary>
	/// Создает EditorPropertyFilterConditionSubstring с ошибкой.
	/// </summary>
	/// <param name="condition">Определение переменной.</param>
	/// <returns>Переменная с ошибкой.</returns>
	public EditorPropertyFilterConditionSubstring CreateWithError(NamedEditorPropertyFilterCondition condition)
	{
		// Same display text as Create; only the error flag differs, so the id and placeholder
		// output stay identical.
		return new EditorPropertyFilterConditionSubstring(condition.ConditionId, $"[{condition.Name}]", true);
	}
}
