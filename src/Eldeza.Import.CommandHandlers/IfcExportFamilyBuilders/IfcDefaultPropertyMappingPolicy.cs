/*
 * Answers whether a family field may be mapped by default. It rejects a field if its whole family
 * is excluded or if the field itself is listed, each checked by hash-set lookup. The exclusion
 * sets are copied at construction and cannot be changed afterwards.
 */
using Eldeza.ModelsRepository.DataProvider;
using Prisarix.Common.Guard;

namespace Eldeza.Import.CommandHandlers.IfcExportFamilyBuilders;

internal sealed class IfcDefaultPropertyMappingPolicy : IIfcDefaultPropertyMappingPolicy
{
    private readonly HashSet<FamilyFacadeId> _excludedFamilies;
    private readonly HashSet<FamilyFieldId> _excludedFields;

    public IfcDefaultPropertyMappingPolicy(
        IEnumerable<FamilyFacadeId> excludedFamilies,
        IEnumerable<FamilyFieldId> excludedFields)
    {
        Guard.ThrowIf.Argument.IsNull(excludedFamilies, nameof(excludedFamilies));
        Guard.ThrowIf.Argument.IsNull(excludedFields, nameof(excludedFields));
        // Copying into new sets means later changes to the passed sequences, such as a builder's
        // own sets, do not affect this policy.
        _excludedFamilies = new HashSet<FamilyFacadeId>(excludedFamilies);
        _excludedFields = new HashSet<FamilyFieldId>(excludedFields);
    }

    public bool AllowsMapping(FamilyFieldId fieldId)
    {
        // A default, uninitialized field id is rejected instead of simply being answered as
        // allowed.
        Guard.ThrowIf.Argument.IsStructNotInitialized(fieldId.IsValid, nameof(fieldId));
        return !_excludedFamilies.Contains(fieldId.FacadeId) && !_excludedFields.Contains(fieldId);
    }
}
