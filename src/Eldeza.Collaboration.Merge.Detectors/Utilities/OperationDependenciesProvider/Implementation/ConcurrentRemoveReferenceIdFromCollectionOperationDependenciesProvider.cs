/*
 * Reports what removing a reference from a collection touches, in the same shape as the add case:
 * the referenced object and its model are used, the collection owner and its model are modified,
 * and no field is given. Each non-empty method yields a single id.
 */
namespace Eldeza.Collaboration.Merge.Detectors.Utilities.OperationDependenciesProvider.Implementation;

using System.Collections.Generic;
using Eldeza.Core.Container.Attributes;
using Eldeza.Core.Container.LifetimeScopes;
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.Collaboration.Core.Operations;

[InstancePerMatchingLifetimeScope(typeof(IApplicationLifetimeTag))]
internal sealed class ConcurrentRemoveReferenceIdFromCollectionOperationDependenciesProvider :
    ConcurrentSpecificOperationDependenciesProvider<RemoveReferenceIdFromCollectionOperation>
{
    /// <summary>
    /// The referenced object counts as used even though it is being removed, so it takes part in
    /// dependency checks just as in the add case.
    /// </summary>
    protected override IEnumerable<RepositoryObjectId> ProvideUsedObjectsImpl(
        RemoveReferenceIdFromCollectionOperation operation)
    {
        Guard.ThrowIf.Argument.IsNull(operation, nameof(operation));
        yield return operation.ReferencedId;
    }

    protected override IEnumerable<RepositoryObjectId> ProvideModifiedObjectsImpl(
        RemoveReferenceIdFromCollectionOperation operation)
    {
        Guard.ThrowIf.Argument.IsNull(operation, nameof(operation));
        yield return operation.CollectionOwnerId;
    }

    /// <summary>
    /// The model is taken from ReferencedId.ModelId; the guard runs lazily on enumeration, so a
    /// null operation surfaces only when the result is read.
    /// </summary>
    protected override IEnumerable<ModelId> ProvideUsedModelsImpl(
        RemoveReferenceIdFromCollectionOperation operation)
    {
        Guard.ThrowIf.Argument.IsNull(operation, nameof(operation));
        yield return operation.ReferencedId.ModelId;
    }

    protected override IEnumerable<ModelId> ProvideModifiedModelsImpl(
        RemoveReferenceIdFromCollectionOperation operation)
    {
        Guard.ThrowIf.Argument.IsNull(operation, nameof(operation));
        yield return operation.CollectionOwnerId.ModelId;
    }

    protected override IEnumerable<InstanceFieldId> ProvideModifiedFieldsImpl(
        RemoveReferenceIdFromCollectionOperation operation)
    {
        // A RemoveReferenceIdFromCollectionOperation contains no InstanceFieldId
        yield break;
    }
}
