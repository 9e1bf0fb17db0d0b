/*
 * Value-field provider for the FamilyId field of a custom family description. All of its behaviour
 * comes from the shared base class.
 */
using Eldeza.Collaboration.Merge.Data.Providers.FamilyDescription;
using Eldeza.Collaboration.Merge.Data.Providers.PropertyDescription;
using Eldeza.Core.Container.Attributes;
using Eldeza.Core.Container.LifetimeScopes;
using Eldeza.ModelsRepository.Connection;
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.ModelsRepository.Families;
using Prisarix.Common.Guard;

namespace Eldeza.Collaboration.Merge.Data.Providers.Ops.ByDataType.CustomFamilyDesc
{
    /// <summary>
    /// Scoped to the merge session, so one instance is shared within a session.
    /// </summary>
    [InstancePerMatchingLifetimeScope(typeof(IMergeSessionLifetimeTag))]
    internal sealed class ConcurrentSetFamilyFacadeIdDataProvider :
        ConcurrentDataProviderForOperationOnCustomFamilyDescriptionSpecificValueField
    {
        /// <summary>
        /// Binds the FamilyId field id in the base constructor call.
        /// </summary>
        public ConcurrentSetFamilyFacadeIdDataProvider(
            IConcurrentCustomFamilyDescriptionDataProvider familyDescriptionDataProvider,
            IConcurrentTypeDefinitionSchema typeDefinitionSchema
        ) : base(familyDescriptionDataProvider, typeDefinitionSchema,
            CustomFamilyDescriptionDataFieldIds.FamilyId)
        {
            // These checks run after the base constructor has already validated and stored the
            // same arguments.
            Guard.ThrowIf.Argument.IsNull(typeDefinitionSchema, nameof(typeDefinitionSchema));
            Guard.ThrowIf.Argument.IsNull(familyDescriptionDataProvider, nameof(familyDescriptionDataProvider));
        }
    }
}
