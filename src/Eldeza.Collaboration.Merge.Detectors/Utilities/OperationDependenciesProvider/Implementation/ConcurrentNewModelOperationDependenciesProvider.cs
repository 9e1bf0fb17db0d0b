/*
 * Reports what creating a model touches: only the modified-models set has an entry, the
 * operation's ModelId. Used objects, modified objects, used models and fields are all empty.
 */
namespace Eldeza.Collaboration.Merge.Detectors.Utilities.OperationDependenciesProvider.Implementation;

using System.Collections.Generic;
using Eldeza.Core.Container.Attributes;
using Eldeza.Core.Container.LifetimeScopes;
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.Collaboration.Core.Operations;

[InstancePerMatchingLifetimeScope(typeof(IApplicationLifetimeTag))]
internal sealed class ConcurrentNewModelOperationDependenciesProvider : 
    ConcurrentSpecificOperationDependenciesProvider<NewModelOperation>
{
    /// <summary>
    /// Yields empty for every input, a null operation included, because no guard runs.
    /// </summary>
    protected override IEnumerable<RepositoryObjectId> ProvideUsedObjectsImpl(NewModelOperation operation)
    {
        yield break;
    }

    protected override IEnumerable<RepositoryObjectId> ProvideModifiedObjectsImpl(NewModelOperation operation)
    {
        yield break;
    }

    protected override IEnumerable<ModelId> ProvideUsedModelsImpl(NewModelOperation operation)
    {
        yield break;
    }

    /// <summary>
    /// This is an iterator, so the null guard fires when the sequence is first enumerated, not when
    /// the method is called.
    /// </summary>
    protected override IEnumerable<ModelId> ProvideModifiedModelsImpl(NewModelOperation operation)
    {
        Guard.ThrowIf.Argument.IsNull(operation, nameof(operation));
        yield return operation.ModelId;
    }

    protected override IEnumerable<InstanceFieldId> ProvideModifiedFieldsImpl(NewModelOperation operation)
    {
        // A NewModelOperation will contain no InstanceFieldId.
        yield break;
    }
}
