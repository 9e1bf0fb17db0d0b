/*
 * Supplies concurrent data for value-field operations on repository property descriptions, fixed
 * to the ValueTypeDefinitionId field. All behavior comes from the base class, which receives the
 * two dependencies and that field id.
 */
using Eldeza.Collaboration.Merge.Data.Providers.PropertyDescription;
using Eldeza.Core.Container.Attributes;
using Eldeza.Core.Container.LifetimeScopes;
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.ModelsRepository.Families;

namespace Eldeza.Collaboration.Merge.Data.Providers.Ops.ByDataType.RepositoryPropertyDesc;

[InstancePerMatchingLifetimeScope(typeof(IMergeSessionLifetimeTag))]
internal sealed class ConcurrentSetPropertyValueTypeDefinitionIdDataProvider :
    ConcurrentDataProviderForOperationOnRepositoryPropertyDescriptionSpecificValueField
{
    /// <summary>
    /// The base constructor runs ahead of this body, so both arguments have already been passed to
    /// it before the null checks below take place.
    /// </summary>
    public ConcurrentSetPropertyValueTypeDefinitionIdDataProvider(
        IConcurrentCustomFamilyPropertyDescriptionDataProvider propertyDescriptionDataProvider,
        IConcurrentTypeDefinitionSchema typeDefinitionSchema)
        : base(propertyDescriptionDataProvider,
               typeDefinitionSchema,
               RepositoryPropertyDescriptionDataFieldIds.ValueTypeDefinitionId)
    {
        Guard.ThrowIf.Argument.IsNull(typeDefinitionSchema);
        Guard.ThrowIf.Argument.IsNull(propertyDescriptionDataProvider);
    }
}
