/*
 * Value-field provider for the OptionType field of a custom family description. Reading the family
 * and building the set-value data are handled entirely by the shared base class.
 */
using Eldeza.Collaboration.Merge.Data.Providers.FamilyDescription;
using Eldeza.Collaboration.Merge.Data.Providers.Ops.ByFieldType;
using Eldeza.Collaboration.Merge.Data.Providers.PropertyDescription;
using Eldeza.Core.Container.Attributes;
using Eldeza.Core.Container.LifetimeScopes;
using Eldeza.ModelsRepository.Connection;
using Eldeza.ModelsRepository.DataProvider;
using Prisarix.Common.Guard;

namespace Eldeza.Collaboration.Merge.Data.Providers.Ops.ByDataType.CustomFamilyDesc
{
    /// <summary>
    /// Scoped to the merge session like its sibling field providers.
    /// </summary>
    [InstancePerMatchingLifetimeScope(typeof(IMergeSessionLifetimeTag))]
    internal sealed class ConcurrentSetFamilyTypeDataProvider :
        ConcurrentDataProviderForOperationOnCustomFamilyDescriptionSpecificValueField
    {
        /// <summary>
        /// The field id class is reached through a partly qualified name because this file does not
        /// import Eldeza.ModelsRepository.Families. Inside the Eldeza namespace, that name resolves
        /// to the same OptionType id.
        /// </summary>
        public ConcurrentSetFamilyTypeDataProvider(
            IConcurrentCustomFamilyDescriptionDataProvider familyDescriptionDataProvider,
            IConcurrentTypeDefinitionSchema typeDefinitionSchema
            ) : base(familyDescriptionDataProvider, typeDefinitionSchema,
         ModelsRepository.Families.CustomFamilyDescriptionDataFieldIds.OptionType)
        {
            // The base constructor has already checked these arguments before this body runs.
            Guard.ThrowIf.Argument.IsNull(typeDefinitionSchema, nameof(typeDefinitionSchema));
            Guard.ThrowIf.Argument.IsNull(familyDescriptionDataProvider, nameof(familyDescriptionDataProvider));
        }
    }
}
