/*
 * Reports the dependencies of a SetRootObjectInModelOperation. The root object is the only used
 * object and its model is the only modified model. Modified objects, used models and modified
 * fields are always empty.
 */
using Eldeza.Collaboration.Core.Operations;
using Eldeza.Core.Container.Attributes;
using Eldeza.Core.Container.LifetimeScopes;
using Eldeza.ModelsRepository.DataProvider;
using System.Collections.Generic;

namespace Eldeza.Collaboration.Merge.Detectors.Utilities.OperationDependenciesProvider.Implementation
{
  [InstancePerMatchingLifetimeScope(typeof(IApplicationLifetimeTag))]
  internal sealed class ConcurrentSetRootObjectInModelOperationDependenciesProvider : ConcurrentSpecificOperationDependenciesProvider<SetRootObjectInModelOperation>
  {
    /// <summary>
    /// Because of yield, the null guard is deferred until enumeration. The used object is the root
    /// object itself.
    /// </summary>
    protected override IEnumerable<RepositoryObjectId> ProvideUsedObjectsImpl(SetRootObjectInModelOperation operation)
    {
      Guard.ThrowIf.Argument.IsNull(operation, nameof(operation));
      yield return operation.RootObject;
    }

    /// <summary>
    /// This sequence is empty and has no guard, so a null operation is not rejected here. Only the
    /// root object's model is reported as changed.
    /// </summary>
    protected override IEnumerable<RepositoryObjectId> ProvideModifiedObjectsImpl(SetRootObjectInModelOperation operation)
    {
      yield break;
    }

    protected override IEnumerable<ModelId> ProvideUsedModelsImpl(SetRootObjectInModelOperation operation)
    {
      yield break;
    }

    protected override IEnumerable<ModelId> ProvideModifiedModelsImpl(SetRootObjectInModelOperation operation)
    {
      Guard.ThrowIf.Argument.IsNull(operation, nameof(operation));
      // Read from RootObject during enumeration. A root object in model M yields just M.
      yield return operation.RootObject.ModelId;
    }

    protected override IEnumerable<InstanceFieldId> ProvideModifiedFieldsImpl(SetRootObjectInModelOperation operation)
    {
      yield break;
    }
  }
}
