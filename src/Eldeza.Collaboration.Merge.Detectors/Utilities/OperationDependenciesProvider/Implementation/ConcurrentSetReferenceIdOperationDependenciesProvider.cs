/*
 * Reports what setting a reference touches: the object holding the reference and its model are
 * modified, and the referenced object and its model are used when there is one. No field is
 * reported.
 */
namespace Eldeza.Collaboration.Merge.Detectors.Utilities.OperationDependenciesProvider.Implementation;

using System.Collections.Generic;
using Eldeza.Core.Container.Attributes;
using Eldeza.Core.Container.LifetimeScopes;
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.Collaboration.Core.Operations;

[InstancePerMatchingLifetimeScope(typeof(IApplicationLifetimeTag))]
internal sealed class ConcurrentSetReferenceIdOperationDependenciesProvider : 
    ConcurrentSpecificOperationDependenciesProvider<SetReferenceIdOperation>
{
    protected override IEnumerable<RepositoryObjectId> ProvideUsedObjectsImpl(SetReferenceIdOperation operation)
    {
        Guard.ThrowIf.Argument.IsNull(operation, nameof(operation));
        // A null ReferencedId gives an empty used-objects sequence instead of a null element; for
        // example, a set to null yields nothing here but still yields ObjectId as modified.
        if (operation.ReferencedId is not null)
        {
            yield return operation.ReferencedId;
        }
    }

    protected override IEnumerable<RepositoryObjectId> ProvideModifiedObjectsImpl(SetReferenceIdOperation operation)
    {
        Guard.ThrowIf.Argument.IsNull(operation, nameof(operation));
        yield return operation.ObjectId;
    }

    protected override IEnumerable<ModelId> ProvideUsedModelsImpl(SetReferenceIdOperation operation)
    {
        Guard.ThrowIf.Argument.IsNull(operation, nameof(operation));
        // This is the same null check as above, so ReferencedId.ModelId is never read through a
        // null reference.
        if (operation.ReferencedId is not null)
        {
            yield return operation.ReferencedId.ModelId;
        }
    }

    protected override IEnumerable<ModelId> ProvideModifiedModelsImpl(SetReferenceIdOperation operation)
    {
        Guard.ThrowIf.Argument.IsNull(operation, nameof(operation));
        yield return operation.ObjectId.ModelId;
    }

    protected override IEnumerable<InstanceFieldId> ProvideModifiedFieldsImpl(SetReferenceIdOperation operation)
    {
        // A SetReferenceIdOperation won't contain InstanceFieldId.
        yield break;
    }
}
