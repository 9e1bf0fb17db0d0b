/*
 * Supplies merge data for a SetReferenceIdOperation that writes a custom family's description
 * reference, the field named by FieldId. It reads the custom family being changed and, when the
 * operation points at a description, that description too, then packs both with the operation. It
 * implements the custom-family reference-field interface, the element type of the reference list
 * in ConcurrentCustomFamilyOperationsDataProvider.
 */
using Eldeza.Collaboration.Core.Operations;
using Eldeza.Collaboration.Merge.Data.Objects;
using Eldeza.Collaboration.Merge.Data.Operations;
using Eldeza.Collaboration.Merge.Data.Providers.Family;
using Eldeza.Collaboration.Merge.Data.Providers.FamilyDescription;
using Eldeza.Collaboration.Merge.Data.Providers.Ops.ByFieldType;
using Eldeza.Core.Container.Attributes;
using Eldeza.Core.Container.LifetimeScopes;
using Eldeza.ModelsRepository.Connection;
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.ModelsRepository.Families;
using Prisarix.Common;

namespace Eldeza.Collaboration.Merge.Data.Providers.Ops.ByDataType.Family.Custom;

[InstancePerMatchingLifetimeScope(typeof(IMergeSessionLifetimeTag))]
internal sealed class ConcurrentReferenceToCustomFamilyDescriptionOperationDataProvider
    : IConcurrentDataProviderForOperationOnCustomFamilySpecificReferenceField,
    IConcurrentDataProviderForOperationOnSpecificReferenceField,
    IConcurrentDataProviderForSpecificOperationOnSpecificDataField<SetReferenceIdOperation, SetReferenceIdOperationData, DataReferenceFieldId>,
    IConcurrentDataFieldIdProvider<DataReferenceFieldId>
{
    private readonly IConcurrentCustomFamilyDataProvider
        _familyDataProvider;

    private readonly IConcurrentCustomFamilyDescriptionDataProvider
        _familyDescriptionDataProvider;

    public ConcurrentReferenceToCustomFamilyDescriptionOperationDataProvider(
        IConcurrentCustomFamilyDataProvider familyDataProvider,
        IConcurrentCustomFamilyDescriptionDataProvider familyDescriptionDataProvider)
    {
        Guard.ThrowIf.Argument.IsNull(familyDescriptionDataProvider);
        Guard.ThrowIf.Argument.IsNull(familyDataProvider);

        _familyDataProvider = familyDataProvider;
        _familyDescriptionDataProvider = familyDescriptionDataProvider;
    }

    /// <summary>
    /// The field this provider answers for: the description reference of a custom family.
    /// </summary>
    public DataReferenceFieldId FieldId => CustomFamilyDataFieldIds.CustomFamilyDescription;

    public SetReferenceIdOperationData GetData(SetReferenceIdOperation operation, IMergeRepositoryReadAccess readAccess)
    {
        Guard.ThrowIf.Argument.IsNull(readAccess);
        Guard.ThrowIf.Argument.IsNull(operation);

        // Loaded first and unconditionally, so the result carries the family even when the
        // reference is being cleared.
        var customFamilyData = _familyDataProvider.GetData(operation.ObjectId, readAccess.RepositoryAccess);

        // A null ReferencedId means the reference is being removed; the description slot stays
        // null and no description read happens.
        if (operation.ReferencedId == null)
            return new SetReferenceIdOperationData(operation, customFamilyData, null);

        // The referenced id's ModelId serves as the description's id for the lookup.
        var customFamilyDescriptionId = operation.ReferencedId.ModelId;
        var customFamilyDescriptionData = _familyDescriptionDataProvider
            .GetData(customFamilyDescriptionId, readAccess.RepositoryAccess);

        return new SetReferenceIdOperationData(operation, customFamilyData, customFamilyDescriptionData);
    }
}
