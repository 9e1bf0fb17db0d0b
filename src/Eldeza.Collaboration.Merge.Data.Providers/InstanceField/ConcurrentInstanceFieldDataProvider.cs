/*
 * Resolves the merge data for an instance field: the family that owns the field, that family's
 * data, and the description of the field's property within the family description.
 * GetInstanceValueData builds on that result and adds a typed value, along with the type
 * definition id that the schema maps the value's type to. Nothing is cached here, so each call
 * repeats the repository lookups.
 */
using Eldeza.CommonValueObjects;
using Eldeza.Core.Container.Attributes;
using Eldeza.Core.Container.LifetimeScopes;
using Eldeza.Collaboration.Merge.Data.Providers.PropertyDescription;
using Eldeza.Collaboration.Merge.Data.ValueField;
using Eldeza.ModelsRepository.Connection;

using Eldeza.ModelsRepository.DataProvider;
using Eldeza.ModelsRepository.Families;

namespace Eldeza.Collaboration.Merge.Data.Providers.InstanceField;

[InstancePerMatchingLifetimeScope(typeof(IMergeSessionLifetimeTag))]
internal sealed class ConcurrentInstanceFieldDataProvider : IConcurrentInstanceFieldDataProvider
{
    private readonly IConcurrentPropertyDescriptionDataProvider _propertyDescriptionDataProvider;
    private readonly Family.IConcurrentFamilyDataProvider _familyDataProvider;
    private readonly IConcurrentTypeDefinitionSchema _typeDefinitionSchema;

    public ConcurrentInstanceFieldDataProvider(
        IConcurrentPropertyDescriptionDataProvider propertyDescriptionDataProvider,
        Family.IConcurrentFamilyDataProvider familyDataProvider,
        IConcurrentTypeDefinitionSchema typeDefinitionSchema)
    {
        ArgumentNullException.ThrowIfNull(typeDefinitionSchema);
        ArgumentNullException.ThrowIfNull(familyDataProvider);
        ArgumentNullException.ThrowIfNull(propertyDescriptionDataProvider);

        _propertyDescriptionDataProvider = propertyDescriptionDataProvider;
        _familyDataProvider = familyDataProvider;
        _typeDefinitionSchema = typeDefinitionSchema;
    }

    public InstanceFieldData GetInstanceFieldData(InstanceFieldId fieldId, IMergeRepositoryReadAccess readAccess)
    {
        ArgumentNullException.ThrowIfNull(readAccess);

        // The family is looked up through the underlying repository access, using the family part
        // of the field id.
        var family = readAccess.RepositoryAccess.GetFamily(fieldId.FamilyId);
        var familyData = _familyDataProvider.GetData(family, readAccess.RepositoryAccess);
        var familyDescription = family.FamilyDescription;
        // The property is chosen by the field's data field id, and this lookup gets the merge read
        // access itself rather than its repository access.
        var propertyDescription = _propertyDescriptionDataProvider.GetData(familyDescription, fieldId.DataFieldId, readAccess);

        return new InstanceFieldData(fieldId, propertyDescription, familyData);
    }

    public InstanceValueData GetInstanceValueData(
        InstanceFieldId fieldId,
        IMergeRepositoryReadAccess readAccess,
        TypedObject typedValue)
    {
        ArgumentNullException.ThrowIfNull(readAccess);
        ArgumentNullException.ThrowIfNull(typedValue);

        var fieldData = GetInstanceFieldData(fieldId, readAccess);
        // The typed value's type decides the type definition id, and the value itself is passed on
        // unchanged.
        var typeDefinitionId = _typeDefinitionSchema.GetTypeDefinition(typedValue.Type).TypeDefinitionId;

        return new InstanceValueData(fieldData, typedValue.Type, typeDefinitionId, typedValue.Value);
    }
}
