/*
 * Builds indirect formula property substrings for paste. Create resolves the property's name from
 * the context's current family data, and CreateWithError makes the error form that holds only the
 * field id.
 */
using Prisarix.Common.Guard;
using Eldeza.ExpressionEditor.Visualization.Substring;
using Eldeza.PropertyPage.FormulaEditing.IndirectFormulaEditing.Serializing;
using Eldeza.FamiliesExplorer;
using Eldeza.ModelsRepository.DataProvider;

namespace Eldeza.PropertyPage.FormulaEditing.IndirectFormulaEditing.Serializing.Dto;

internal static class IndirectFormulaPropertySubstringCreator
{
    public static IndirectFormulaPropertySubstring Create(IndirectInstanceFieldId fieldId, IIndirectFormulaStateProvider context)
    {
        // A null context throws here, before any family data is read.
        context.ThrowIfArgumentIsNull(nameof(context));
        // An unresolved property name still yields a substring, marked as an error, that keeps the
        // field id, so paste does not fail.
        if (!PropertyNameProvider.TryGetAtomicPropertyName(fieldId, context.GetActualFamilyFacadesData(), out var propertyName))
        {
            return CreateWithError(fieldId);
        }

        return IndirectFormulaPropertySubstring.Create(propertyName, fieldId);
    }

    public static IndirectFormulaPropertySubstring CreateWithError(IndirectInstanceFieldId indirectInstanceFieldId)
    {
        // The DTO converter calls this directly, with a default field id, when the paste context
        // carries no indirect-formula state.
        return IndirectFormulaPropertySubstring.CreateWithError(indirectInstanceFieldId);
    }
}
