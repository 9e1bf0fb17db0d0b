using Eldeza.ExpressionEditor;

namespace Eldeza.ExpressionEditor.Visualization;

/// <summary>
/// A property filter expression translated for the editor, which maps the edited expression back.
/// </summary>
public interface ITranslatedPropertyFilter<out TFilterExpression>
{
    EditorPropertyFilterExpression TranslatedExpression { get; }

    /// <summary>
    /// The filter expression of the edited expression, with the initial expression's ids.
    /// </summary>
    TFilterExpression TranslateBack(EditorPropertyFilterExpression newExpression);
}
