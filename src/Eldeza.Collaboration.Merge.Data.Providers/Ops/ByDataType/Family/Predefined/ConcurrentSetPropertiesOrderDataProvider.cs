/*
 * Binds the shared predefined-family value provider to FamilyDataFieldIds.PropertiesOrder. This
 * field id comes from the general family field set rather than the predefined one. Everything else
 * is inherited.
 */
using Eldeza.Core.Container.Attributes;
using Prisarix.Common.Guard;
using Eldeza.Collaboration.Merge.Data.Providers.Family;
using Eldeza.Core.Container.LifetimeScopes;
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.ModelsRepository.Families;

namespace Eldeza.Collaboration.Merge.Data.Providers.Ops.ByDataType.Family.Predefined;

[InstancePerMatchingLifetimeScopeAttribute(typeof(IMergeSessionLifetimeTag))]
internal sealed class ConcurrentSetPropertiesOrderDataProvider :
    ConcurrentDataProviderForOperationOnPredefinedFamilySpecificValueField
{
    /// <summary>
    /// Null arguments are already rejected by the base constructor, which runs before this body.
    /// </summary>
    public ConcurrentSetPropertiesOrderDataProvider(IConcurrentPredefinedFamilyDataProvider familyDataProvider, IConcurrentTypeDefinitionSchema typeDefinitionSchema) : base(familyDataProvider, typeDefinitionSchema, FamilyDataFieldIds.PropertiesOrder)
    {
        Guard.ThrowIf.Argument.IsNull(typeDefinitionSchema);
        Guard.ThrowIf.Argument.IsNull(familyDataProvider);
    }
}
