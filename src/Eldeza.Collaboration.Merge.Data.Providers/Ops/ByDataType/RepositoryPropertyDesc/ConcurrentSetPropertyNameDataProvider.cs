/*
 * Supplies concurrent data for value-field operations on repository property descriptions, fixed
 * to the Name field. All behavior comes from the base class, which receives the two dependencies
 * along with that field id.
 */
using Eldeza.Collaboration.Merge.Data.Providers.PropertyDescription;
using Eldeza.Core.Container.Attributes;
using Eldeza.Core.Container.LifetimeScopes;
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.ModelsRepository.Families;

namespace Eldeza.Collaboration.Merge.Data.Providers.Ops.ByDataType.RepositoryPropertyDesc;

[InstancePerMatchingLifetimeScope(typeof(IMergeSessionLifetimeTag))]
internal sealed class ConcurrentSetPropertyNameDataProvider :
    ConcurrentDataProviderForOperationOnRepositoryPropertyDescriptionSpecificValueField
{
    /// <summary>
    /// Because the base constructor runs first, it receives both arguments before the null checks
    /// in this body are reached.
    /// </summary>
    public ConcurrentSetPropertyNameDataProvider(
        IConcurrentCustomFamilyPropertyDescriptionDataProvider propertyDescriptionDataProvider,
        IConcurrentTypeDefinitionSchema typeDefinitionSchema)
        : base(propertyDescriptionDataProvider,
               typeDefinitionSchema,
               RepositoryPropertyDescriptionDataFieldIds.Name)
    {
        Guard.ThrowIf.Argument.IsNull(typeDefinitionSchema);
        Guard.ThrowIf.Argument.IsNull(propertyDescriptionDataProvider);
    }
}
