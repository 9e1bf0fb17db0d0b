/*
 * Converts a stored property filter to the expression editor's form at construction and converts
 * an edited expression back. The stored filter is kept so that the result reuses its id, field id
 * and referenced-object filter, while the format string and conditions come from the editor.
 */
namespace Eldeza.DwgViewLayoutTemplate.Visualization.Implementation;

using Eldeza.ExpressionEditor;
using Eldeza.ExpressionEditor.Visualization;
using Eldeza.ModelsRepository.DataProvider;
using Prisarix.Collections.WriteProtected.Constant.List;

internal sealed class TranslatedDwgViewTemplatePropertyFilter : ITranslatedPropertyFilter<DwgViewTemplatePropertyFilter>
{
    private readonly DwgViewTemplatePropertyFilter _initialExpression;

    public TranslatedDwgViewTemplatePropertyFilter(DwgViewTemplatePropertyFilter initialExpression)
    {
        Guard.ThrowIf.Argument.IsNull(initialExpression);
        _initialExpression = initialExpression;
        this.TranslatedExpression = TranslateExpression(initialExpression);
    }

    public EditorPropertyFilterExpression TranslatedExpression { get; }

    public DwgViewTemplatePropertyFilter TranslateBack(EditorPropertyFilterExpression newExpression)
    {
        Guard.ThrowIf.Argument.IsNull(newExpression);

        return TranslateBack(newExpression, _initialExpression);
    }

    /// <summary>
    /// Every condition gets a fresh condition id and the filter's single field id; for example, a
    /// filter with two conditions yields two editor conditions sharing that field id, with new ids
    /// on each construction.
    /// </summary>
    private static EditorPropertyFilterExpression TranslateExpression(DwgViewTemplatePropertyFilter expression)
    {
        return new EditorPropertyFilterExpression(
            expression.FormatString,
            expression.Conditions.ToConstantList(
                condition => new EditorPropertyFilterCondition(
                    ExpressionConditionId.NewId(),
                    expression.FieldId,
                    condition.ReferenceValue,
                    condition.Operator)));
    }

    /// <summary>
    /// Editor condition ids and field ids are dropped and only reference value and operator are
    /// kept, so three edited conditions become three stored conditions under the original field id.
    /// </summary>
    private static DwgViewTemplatePropertyFilter TranslateBack(EditorPropertyFilterExpression expression, DwgViewTemplatePropertyFilter original)
    {
        return new DwgViewTemplatePropertyFilter(
            original.Id,
            original.FieldId,
            expression.FormatString,
            expression.Conditions.ToConstantList(
                condition => new PropertyFilterCondition(
                    condition.ReferenceValue,
                    condition.Operator)),
            original.FilterByReferencedObject);
    }
}
