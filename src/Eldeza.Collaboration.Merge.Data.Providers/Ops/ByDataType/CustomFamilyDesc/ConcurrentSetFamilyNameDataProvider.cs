/*
 * Value-field provider for the Name field of a custom family description. It only fixes the field
 * id; lookup and data building happen in the shared base class.
 */
using Eldeza.Collaboration.Merge.Data.Providers.FamilyDescription;
using Eldeza.Collaboration.Merge.Data.Providers.Ops.ByFieldType;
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
    /// One instance per merge-session lifetime scope, like the other field providers here.
    /// </summary>
    [InstancePerMatchingLifetimeScope(typeof(IMergeSessionLifetimeTag))]
    internal sealed class ConcurrentSetFamilyNameDataProvider :
        ConcurrentDataProviderForOperationOnCustomFamilyDescriptionSpecificValueField
    {
        /// <summary>
        /// Passes the Name field id to the base, which performs its own null checks first.
        /// </summary>
        public ConcurrentSetFamilyNameDataProvider(
            IConcurrentCustomFamilyDescriptionDataProvider familyDescriptionDataProvider,
            IConcurrentTypeDefinitionSchema typeDefinitionSchema
        ) : base(familyDescriptionDataProvider, typeDefinitionSchema,
            CustomFamilyDescriptionDataFieldIds.Name)
        {
            // Runs only after the base constructor has completed with the same arguments.
            Guard.ThrowIf.Argument.IsNull(typeDefinitionSchema, nameof(typeDefinitionSchema));
            Guard.ThrowIf.Argument.IsNull(familyDescriptionDataProvider, nameof(familyDescriptionDataProvider));
        }
    }
}
