/*
 * Reports what removing a reference from a dictionary touches: only the dictionary owner and its
 * model, both as modified. Unlike the collection case, no referenced object or model is reported
 * as used, and no field is given.
 */
namespace Eldeza.Collaboration.Merge.Detectors.Utilities.OperationDependenciesProvider.Implementation;

using System.Collections.Generic;
using Eldeza.Core.Container.Attributes;
using Eldeza.Core.Container.LifetimeScopes;
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.Collaboration.Core.Operations;

[InstancePerMatchingLifetimeScope(typeof(IApplicationLifetimeTag))]
internal sealed class ConcurrentRemoveReferenceIdFromDictionaryOperationDependenciesProvider : 
    ConcurrentSpecificOperationDependenciesProvider<RemoveReferenceIdFromDictionaryOperation>
{
    /// <summary>
    /// There is no guard, so this yields empty even for a null operation.
    /// </summary>
    protected override IEnumerable<RepositoryObjectId> ProvideUsedObjectsImpl(
        RemoveReferenceIdFromDictionaryOperation operation)
    {
        yield break;
    }

    protected override IEnumerable<RepositoryObjectId> ProvideModifiedObjectsImpl(
        RemoveReferenceIdFromDictionaryOperation operation)
    {
        Guard.ThrowIf.Argument.IsNull(operation, nameof(operation));
        yield return operation.DictionaryOwnerId;
    }

    protected override IEnumerable<ModelId> ProvideUsedModelsImpl(
        RemoveReferenceIdFromDictionaryOperation operation)
    {
        yield break;
    }

    /// <summary>
    /// The model is read from DictionaryOwnerId; the guard fires on the first enumeration because
    /// the method is an iterator.
    /// </summary>
    protected override IEnumerable<ModelId> ProvideModifiedModelsImpl(
        RemoveReferenceIdFromDictionaryOperation operation)
    {
        Guard.ThrowIf.Argument.IsNull(operation, nameof(operation));
        yield return operation.DictionaryOwnerId.ModelId;
    }

    /// <summary>
    /// Empty for any input; the operation's members are not read.
    /// </summary>
    protected override IEnumerable<InstanceFieldId> ProvideModifiedFieldsImpl(
        RemoveReferenceIdFromDictionaryOperation operation)
    {
        yield break;
    }
}
