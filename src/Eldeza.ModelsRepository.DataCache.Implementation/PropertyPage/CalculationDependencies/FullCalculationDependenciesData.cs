/*
 * Combines composition and family dependency records behind three questions, each forwarded to one
 * of them: whether a calculation depends on a family composition list, on a family's property
 * list, or on a property value.
 */
using Eldeza.ModelsRepository.DataProvider;
using Prisarix.Common.Guard;

namespace Eldeza.ModelsRepository.DataCache.Implementation.PropertyPage.CalculationDependencies;

internal sealed class FullCalculationDependenciesData
{
    private readonly CalculationDependenciesCompositionsData _compositionsData;
    private readonly CalculationFamilyDependenciesData _familiesData;

    public FullCalculationDependenciesData(CalculationDependenciesCompositionsData compositionsData, CalculationFamilyDependenciesData familiesData)
    {
        Guard.ThrowIf.Argument.IsNull(compositionsData);
        Guard.ThrowIf.Argument.IsNull(familiesData);

        _compositionsData = compositionsData;
        _familiesData = familiesData;
    }

    public bool DoesDependOnFamiliesList(InstanceId familyCompositionId)
    {
        return _compositionsData.ContainsFamilyCompositionId(familyCompositionId);
    }

    public bool DoesDependOnPropertiesList(ModelId familyId)
    {
        return _familiesData.ContainsFamilyDescriptionId(familyId);
    }

    public bool DoesDependOnPropertyValue(InstanceFieldId fieldId)
    {
        // A property value counts when the field's family is a base for any family recorded for
        // that field.
        return _familiesData.ContainsInstanceFieldIdAsBase(fieldId);
    }
}
