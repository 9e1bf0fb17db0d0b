/*
 * Records which data fields a calculation reads for which families, and which custom family
 * descriptions it uses, and answers whether a changed field or description touches them.
 */
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.ModelsRepository.Families;
using Prisarix.Common.Guard;
using Prisarix.Extensions;

namespace Eldeza.ModelsRepository.DataCache.Implementation.PropertyPage.CalculationDependencies;

internal sealed class CalculationFamilyDependenciesData
{
    private readonly Dictionary<DataFieldId, HashSet<FamilyId>> _properties = new();

    private readonly HashSet<ModelId> _familyDescriptions = new();

    public void AddPropertyDependency(DataFieldId fieldId, IReadOnlyCollection<FamilyId> familyIds)
    {
        Guard.ThrowIf.Argument.IsNull(familyIds);
        Guard.ThrowIf.Argument.IsNull(fieldId);

        // Repeated calls for one field merge their family ids into one set.
        _properties.GetOrAdd(fieldId, () => new HashSet<FamilyId>()).AddRange(familyIds);
    }

    public void AddDescriptionDependency(IFamilyDescription description)
    {
        Guard.ThrowIf.Argument.IsNull(description);

        // Only custom descriptions are recorded; descriptions of any other kind are ignored.
        if (description is IReadOnlyCustomFamilyDescription custom)
        {
            _ = _familyDescriptions.Add(custom.Id.DataObjectId.ModelId);
        }
    }

    public bool ContainsInstanceFieldIdAsBase(InstanceFieldId fieldId)
    {
        if (!_properties.TryGetValue(fieldId.DataFieldId, out var descendants))
        {
            return false;
        }

        foreach (var descendant in descendants)
        {
            // True when the changed field's family is a base for any family recorded for that
            // field; a field that was never recorded gives false.
            if (fieldId.FamilyId.IsBaseFor(descendant))
            {
                return true;
            }
        }

        return false;
    }

    public bool ContainsFamilyDescriptionId(ModelId modelId)
    {
        return _familyDescriptions.Contains(modelId);
    }
}
