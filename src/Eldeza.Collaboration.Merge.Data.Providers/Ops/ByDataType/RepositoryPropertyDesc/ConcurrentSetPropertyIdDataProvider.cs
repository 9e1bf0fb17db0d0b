/*
 * Supplies concurrent data for value-field operations on repository property descriptions, fixed
 * to the PropertyId field. All behavior comes from the base class, which receives the two
 * dependencies together with that field id.
 */
using Eldeza.Collaboration.Merge.Data.Providers.PropertyDescription;
using Eldeza.Core.Container.Attributes;
using Eldeza.Core.Container.LifetimeScopes;
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.ModelsRepository.Families;

namespace Eldeza.Collaboration.Merge.Data.Providers.Ops.ByDataType.RepositoryPropertyDesc;

[InstancePerMatchingLifetimeScope(typeof(IMergeSessionLifetimeTag))]
internal sealed class ConcurrentSetPropertyIdDataProvider :
    ConcurrentDataProviderForOperationOnRepositoryPropertyDescriptionSpecificValueField
{
    /// <summary>
    /// The base constructor runs before this body, so it already holds both arguments by the time
    /// the null checks below run.
    /// </summary>
    public ConcurrentSetPropertyIdDataProvider(
        IConcurrentCustomFamilyPropertyDescriptionDataProvider propertyDescriptionDataProvider,
        IConcurrentTypeDefinitionSchema typeDefinitionSchema)
        : base(propertyDescriptionDataProvider,
               typeDefinitionSchema,
               RepositoryPropertyDescriptionDataFieldIds.PropertyId)
    {
        Guard.ThrowIf.Argument.IsNull(typeDefinitionSchema);
        Guard.ThrowIf.Argument.IsNull(propertyDescriptionDataProvider);
    }
}
