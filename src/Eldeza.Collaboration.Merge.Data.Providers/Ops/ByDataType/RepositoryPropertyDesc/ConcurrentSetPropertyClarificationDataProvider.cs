/*
 * Binds the shared property-description set-value lookup to the Clarification field. Set-value
 * operations on a property's clarification get their data through the base class's GetData.
 */
using Eldeza.Collaboration.Core.Operations;
using Eldeza.Collaboration.Merge.Data.Operations;
using Eldeza.Core.Container.Attributes;
using Eldeza.Core.Container.LifetimeScopes;
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.ModelsRepository.Families;

namespace Eldeza.Collaboration.Merge.Data.Providers.Ops.ByDataType.RepositoryPropertyDesc;

[InstancePerMatchingLifetimeScope(typeof(IMergeSessionLifetimeTag))]
internal sealed class ConcurrentSetPropertyClarificationDataProvider
  :ConcurrentDataProviderForOperationOnRepositoryPropertyDescriptionSpecificValueField
{
    public ConcurrentSetPropertyClarificationDataProvider(
      PropertyDescription.IConcurrentCustomFamilyPropertyDescriptionDataProvider propertyDescriptionDataProvider
      ,IConcurrentTypeDefinitionSchema typeDefinitionSchema
    )
      :base(
         propertyDescriptionDataProvider
         ,typeDefinitionSchema
         ,RepositoryPropertyDescriptionDataFieldIds.Clarification
       )
    {
        // These checks run only after the base constructor has already checked both arguments and
        // stored them.
        Guard.ThrowIf.Argument.IsNull(typeDefinitionSchema);
        Guard.ThrowIf.Argument.IsNull(propertyDescriptionDataProvider);
    }
}
