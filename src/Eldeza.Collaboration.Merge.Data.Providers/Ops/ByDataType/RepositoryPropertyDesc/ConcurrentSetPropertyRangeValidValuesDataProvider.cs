/*
 * Supplies concurrent data for value-field operations on repository property descriptions, fixed
 * to the RangeValidValues field. All behavior comes from the base class, which receives the two
 * dependencies and that field id.
 */
using Eldeza.Collaboration.Merge.Data.Providers.PropertyDescription;
using Eldeza.Core.Container.Attributes;
using Eldeza.Core.Container.LifetimeScopes;
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.ModelsRepository.Families;

namespace Eldeza.Collaboration.Merge.Data.Providers.Ops.ByDataType.RepositoryPropertyDesc;

[InstancePerMatchingLifetimeScope(typeof(IMergeSessionLifetimeTag))]
internal sealed class ConcurrentSetPropertyRangeValidValuesDataProvider :
    ConcurrentDataProviderForOperationOnRepositoryPropertyDescriptionSpecificValueField
{
    /// <summary>
    /// The base constructor executes before this body, so it has already received both arguments
    /// when the null checks below are evaluated.
    /// </summary>
    public ConcurrentSetPropertyRangeValidValuesDataProvider(
        IConcurrentCustomFamilyPropertyDescriptionDataProvider propertyDescriptionDataProvider,
        IConcurrentTypeDefinitionSchema typeDefinitionSchema)
        : base(propertyDescriptionDataProvider,
               typeDefinitionSchema,
               RepositoryPropertyDescriptionDataFieldIds.RangeValidValues)
    {
        Guard.ThrowIf.Argument.IsNull(typeDefinitionSchema);
        Guard.ThrowIf.Argument.IsNull(propertyDescriptionDataProvider);
    }
}
