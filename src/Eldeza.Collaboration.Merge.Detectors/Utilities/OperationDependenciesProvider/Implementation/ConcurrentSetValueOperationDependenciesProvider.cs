/*
 * Reports the dependencies of a SetValueOperation. The target object and its model are reported as
 * modified. Used objects, used models and modified fields are always empty.
 */
using Eldeza.Collaboration.Core.Operations;
using Eldeza.Core.Container.Attributes;
using Eldeza.Core.Container.LifetimeScopes;
using Eldeza.ModelsRepository.DataProvider;
using System.Collections.Generic;

namespace Eldeza.Collaboration.Merge.Detectors.Utilities.OperationDependenciesProvider.Implementation
{
  [InstancePerMatchingLifetimeScope(typeof(IApplicationLifetimeTag))]
  internal sealed class ConcurrentSetValueOperationDependenciesProvider : ConcurrentSpecificOperationDependenciesProvider<SetValueOperation>
  {
    /// <summary>
    /// There is no guard, so a null operation yields an empty sequence rather than an exception.
    /// </summary>
    protected override IEnumerable<RepositoryObjectId> ProvideUsedObjectsImpl(SetValueOperation operation)
    {
      yield break;
    }

    protected override IEnumerable<RepositoryObjectId> ProvideModifiedObjectsImpl(SetValueOperation operation)
    {
      // This runs on first enumeration, not at call time, because the method is an iterator.
      Guard.ThrowIf.Argument.IsNull(operation, nameof(operation));
      yield return operation.ObjectId;
    }

    protected override IEnumerable<ModelId> ProvideUsedModelsImpl(SetValueOperation operation)
    {
      yield break;
    }

    protected override IEnumerable<ModelId> ProvideModifiedModelsImpl(SetValueOperation operation)
    {
      Guard.ThrowIf.Argument.IsNull(operation, nameof(operation));
      // Yields one element: the model of the object whose value is set.
      yield return operation.ObjectId.ModelId;
    }

    protected override IEnumerable<InstanceFieldId> ProvideModifiedFieldsImpl(SetValueOperation operation)
    {
      yield break;
    }
  }
}
