/*
 * Reports the dependencies of a SetReferenceIdToDictionaryOperation. The referenced object and its
 * model count as used, and the dictionary owner and its model count as modified. No fields are
 * ever reported.
 */
using Eldeza.Collaboration.Core.Operations;
using Eldeza.Core.Container.Attributes;
using Eldeza.Core.Container.LifetimeScopes;
using Eldeza.ModelsRepository.DataProvider;
using System.Collections.Generic;

namespace Eldeza.Collaboration.Merge.Detectors.Utilities.OperationDependenciesProvider.Implementation
{
  [InstancePerMatchingLifetimeScope(typeof(IApplicationLifetimeTag))]
  internal sealed class ConcurrentSetReferenceIdToDictionaryOperationDependenciesProvider : ConcurrentSpecificOperationDependenciesProvider<SetReferenceIdToDictionaryOperation>
  {
    /// <summary>
    /// This is an iterator method, so the null guard runs only when the sequence is first
    /// enumerated, not when the method is called.
    /// </summary>
    protected override IEnumerable<RepositoryObjectId> ProvideUsedObjectsImpl(SetReferenceIdToDictionaryOperation operation)
    {
      Guard.ThrowIf.Argument.IsNull(operation, nameof(operation));
      // Yields exactly one id, the reference target. The dictionary owner is reported separately,
      // as modified.
      yield return operation.ReferencedId;
    }

    protected override IEnumerable<RepositoryObjectId> ProvideModifiedObjectsImpl(SetReferenceIdToDictionaryOperation operation)
    {
      Guard.ThrowIf.Argument.IsNull(operation, nameof(operation));
      yield return operation.DictionaryOwnerId;
    }

    protected override IEnumerable<ModelId> ProvideUsedModelsImpl(SetReferenceIdToDictionaryOperation operation)
    {
      Guard.ThrowIf.Argument.IsNull(operation, nameof(operation));
      yield return operation.ReferencedId.ModelId;
    }

    protected override IEnumerable<ModelId> ProvideModifiedModelsImpl(SetReferenceIdToDictionaryOperation operation)
    {
      Guard.ThrowIf.Argument.IsNull(operation, nameof(operation));
      // The owner's model id is read only during enumeration. For example, an owner in model M
      // yields the single element M.
      yield return operation.DictionaryOwnerId.ModelId;
    }

    /// <summary>
    /// There is no guard here, so a null operation produces an empty sequence instead of throwing.
    /// </summary>
    protected override IEnumerable<InstanceFieldId> ProvideModifiedFieldsImpl(SetReferenceIdToDictionaryOperation operation)
    {
      yield break;
    }
  }
}
