/*
 * Binds the shared predefined-family value provider to the field
 * PredefinedFamilyDataFieldIds.FamilyId. All lookup and data building is inherited from the base
 * class.
 */
using Eldeza.Core.Container.Attributes;
using Prisarix.Common.Guard;
using Eldeza.Collaboration.Merge.Data.Providers.Family;
using Eldeza.Core.Container.LifetimeScopes;
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.ModelsRepository.Families;

namespace Eldeza.Collaboration.Merge.Data.Providers.Ops.ByDataType.Family.Predefined;

[InstancePerMatchingLifetimeScopeAttribute(typeof(IMergeSessionLifetimeTag))]
internal sealed class ConcurrentSetFamilyFacadeIdDataProvider :
    ConcurrentDataProviderForOperationOnPredefinedFamilySpecificValueField
{
    /// <summary>
    /// The base constructor runs first and guards the same arguments before these checks execute.
    /// </summary>
    public ConcurrentSetFamilyFacadeIdDataProvider(IConcurrentPredefinedFamilyDataProvider familyDataProvider, IConcurrentTypeDefinitionSchema typeDefinitionSchema) : base(familyDataProvider, typeDefinitionSchema, PredefinedFamilyDataFieldIds.FamilyId)
    {
        Guard.ThrowIf.Argument.IsNull(typeDefinitionSchema);
        Guard.ThrowIf.Argument.IsNull(familyDataProvider);
    }
}
