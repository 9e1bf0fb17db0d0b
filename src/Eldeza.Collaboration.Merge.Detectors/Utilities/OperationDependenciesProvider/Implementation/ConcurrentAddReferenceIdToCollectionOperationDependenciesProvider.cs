/*
 * Reports what an add-to-collection operation touches: the referenced object and its model count
 * as used, the collection owner and its model count as modified, and no fields are given. Each
 * method yields exactly one id or none, so callers get a one-element or an empty sequence.
 */
namespace Eldeza.Collaboration.Merge.Detectors.Utilities.OperationDependenciesProvider.Implementation;

using System.Collections.Generic;
using Eldeza.Core.Container.Attributes;
using Eldeza.Core.Container.LifetimeScopes;
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.Collaboration.Core.Operations;

[InstancePerMatchingLifetimeScope(typeof(IApplicationLifetimeTag))]
internal sealed class ConcurrentAddReferenceIdToCollectionOperationDependenciesProvider : 
    ConcurrentSpecificOperationDependenciesProvider<AddReferenceIdToCollectionOperation>
{
    /// <summary>
    /// This is an iterator, so the null guard runs on the first enumeration, not at the call; a
    /// null operation throws only when the sequence is read.
    /// </summary>
    protected override IEnumerable<RepositoryObjectId> ProvideUsedObjectsImpl(AddReferenceIdToCollectionOperation operation)
    {
        Guard.ThrowIf.Argument.IsNull(operation, nameof(operation));
        yield return operation.ReferencedId;
    }

    protected override IEnumerable<RepositoryObjectId> ProvideModifiedObjectsImpl(AddReferenceIdToCollectionOperation operation)
    {
        Guard.ThrowIf.Argument.IsNull(operation, nameof(operation));
        yield return operation.CollectionOwnerId;
    }

    protected override IEnumerable<ModelId> ProvideUsedModelsImpl(AddReferenceIdToCollectionOperation operation)
    {
        Guard.ThrowIf.Argument.IsNull(operation, nameof(operation));
        yield return operation.ReferencedId.ModelId;
    }

    protected override IEnumerable<ModelId> ProvideModifiedModelsImpl(AddReferenceIdToCollectionOperation operation)
    {
        Guard.ThrowIf.Argument.IsNull(operation, nameof(operation));
        yield return operation.CollectionOwnerId.ModelId;
    }

    /// <summary>
    /// Yields an empty sequence for any input, null included, because no guard runs here.
    /// </summary>
    protected override IEnumerable<InstanceFieldId> ProvideModifiedFieldsImpl(AddReferenceIdToCollectionOperation operation)
    {
        // An AddReferenceIdToCollectionOperation contains no InstanceFieldId.
        yield break;
    }
}
