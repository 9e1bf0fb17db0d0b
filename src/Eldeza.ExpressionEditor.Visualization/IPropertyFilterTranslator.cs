namespace Eldeza.ExpressionEditor.Visualization;

/// <summary>
/// Translates a property filter expression into the expression the editor edits.
/// </summary>
public interface IPropertyFilterTranslator<TFilterExpression>
{
    ITranslatedPropertyFilter<TFilterExpression> Translate(TFilterExpression initialExpression);
}
