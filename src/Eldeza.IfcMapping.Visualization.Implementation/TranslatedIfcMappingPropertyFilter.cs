/*
 * Converts an IFC mapping property filter into the editor's filter expression at construction, and
 * converts an edited expression back into a mapping filter on request. The original filter is kept
 * so that the fields the editor does not carry, namely Id, FieldId and FilterByReferencedObject,
 * are restored on the way back.
 */
using Eldeza.ExpressionEditor;
using Eldeza.ExpressionEditor.Visualization;
using Eldeza.IfcMapping;
using Prisarix.Collections.WriteProtected.Constant.List;
using Prisarix.Common.Guard;
#pragma warning disable SA1009 // Closing parenthesis should not be followed by a space
#pragma warning disable SA1011 // Closing square brackets should not be followed by a space

namespace Eldeza.IfcMapping.Visualization.Implementation;

internal sealed class TranslatedIfcMappingPropertyFilter : ITranslatedPropertyFilter<IfcMappingPropertyFilter>
{
    private readonly IfcMappingPropertyFilter _initialExpression;

    public TranslatedIfcMappingPropertyFilter(IfcMappingPropertyFilter initialExpression)
    {
        Guard.ThrowIf.Argument.IsNull(initialExpression);

        _initialExpression = initialExpression;
        // Translated once here; TranslatedExpression never changes afterwards.
        TranslatedExpression = TranslateExpression(initialExpression);
    }

    public EditorPropertyFilterExpression TranslatedExpression { get; }

    public IfcMappingPropertyFilter TranslateBack(EditorPropertyFilterExpression newExpression)
    {
        Guard.ThrowIf.Argument.IsNull(newExpression);

        return TranslateBack(newExpression, _initialExpression);
    }

    private static EditorPropertyFilterExpression TranslateExpression(IfcMappingPropertyFilter expression)
    {
        // Each condition gets a fresh condition id and the filter's single FieldId, so a filter
        // with two conditions becomes two editor conditions sharing one field id with distinct new
        // ids.
        return new EditorPropertyFilterExpression(
            expression.FormatString,
            expression.Conditions.ToConstantList(
                condition => new EditorPropertyFilterCondition(
                    ExpressionConditionId.NewId(),
                    expression.FieldId,
                    condition.ReferenceValue,
                    condition.Operator)));
    }

    private static IfcMappingPropertyFilter TranslateBack(
        EditorPropertyFilterExpression expression,
        IfcMappingPropertyFilter original)
    {
        // Only the format string, reference values and operators come from the edit; editor
        // condition ids and per-condition field ids are dropped.
        return new IfcMappingPropertyFilter
        (
            original.Id,
            original.FieldId,
            original.FilterByReferencedObject,
            expression.FormatString,
            expression.Conditions.ToConstantList(
                condition =>
                    new ModelsRepository.DataProvider.PropertyFilterCondition(
                        condition.ReferenceValue,
                        condition.Operator)));
    }
}
