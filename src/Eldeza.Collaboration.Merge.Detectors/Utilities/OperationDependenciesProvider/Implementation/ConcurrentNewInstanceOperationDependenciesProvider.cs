/*
 * Reports what creating an instance touches: the new object's id is the one modified object, its
 * model is reported as used rather than modified, and no used objects or fields are given.
 */
namespace Eldeza.Collaboration.Merge.Detectors.Utilities.OperationDependenciesProvider.Implementation;

using System.Collections.Generic;
using Eldeza.Core.Container.Attributes;
using Eldeza.Core.Container.LifetimeScopes;
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.Collaboration.Core.Operations;

[InstancePerMatchingLifetimeScope(typeof(IApplicationLifetimeTag))]
internal sealed class ConcurrentNewInstanceOperationDependenciesProvider :
   ConcurrentSpecificOperationDependenciesProvider<NewInstanceOperation>
{
   protected override IEnumerable<RepositoryObjectId> ProvideUsedObjectsImpl(NewInstanceOperation operation)
   {
       yield break;
   }

   protected override IEnumerable<RepositoryObjectId> ProvideModifiedObjectsImpl(NewInstanceOperation operation)
   {
       Guard.ThrowIf.Argument.IsNull(operation, nameof(operation));
       yield return operation.RepositoryObjectId;
   }

   /// <summary>
   /// The model goes into the used set, not the modified one; ProvideModifiedModelsImpl yields
   /// nothing, so a new instance never marks its model as modified here.
   /// </summary>
   protected override IEnumerable<ModelId> ProvideUsedModelsImpl(NewInstanceOperation operation)
   {
       Guard.ThrowIf.Argument.IsNull(operation, nameof(operation));
       yield return operation.RepositoryObjectId.ModelId;
   }

   /// <summary>
   /// There is no guard, so even a null operation yields an empty sequence.
   /// </summary>
   protected override IEnumerable<ModelId> ProvideModifiedModelsImpl(NewInstanceOperation operation)
   {
       yield break;
   }

   protected override IEnumerable<InstanceFieldId> ProvideModifiedFieldsImpl(NewInstanceOperation operation)
   {
       // A NewInstanceOperation will contain no InstanceFieldId.
       yield break;
   }
}
