/*
 * Reports what clearing an instance value touches: nothing is used, while the modified objects,
 * the modified models and the single modified field all come from the operation's FieldId. Objects
 * and models are expanded through the field's family id rather than read from the operation
 * directly.
 */
namespace Eldeza.Collaboration.Merge.Detectors.Utilities.OperationDependenciesProvider.Implementation;

using System.Collections.Generic;
using Eldeza.Core.Container.Attributes;
using Eldeza.Core.Container.LifetimeScopes;
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.Collaboration.Core.Operations;

[InstancePerMatchingLifetimeScope(typeof(IApplicationLifetimeTag))]
internal sealed class ConcurrentClearInstanceValueOperationDependenciesProvider : 
    ConcurrentSpecificOperationDependenciesProvider<ClearInstanceValueOperation>
{
    /// <summary>
    /// There is no guard, so a null operation gives an empty sequence instead of an exception.
    /// </summary>
    protected override IEnumerable<RepositoryObjectId> ProvideUsedObjectsImpl(ClearInstanceValueOperation operation)
    {
        yield break;
    }

    /// <summary>
    /// This is not an iterator, so the guard throws as soon as the method is called, and the caller
    /// gets GetObjects' sequence as returned.
    /// </summary>
    protected override IEnumerable<RepositoryObjectId> ProvideModifiedObjectsImpl(ClearInstanceValueOperation operation)
    {
        Guard.ThrowIf.Argument.IsNull(operation, nameof(operation));
        return operation.FieldId.FamilyId.AsUntyped().GetObjects();
    }

    protected override IEnumerable<ModelId> ProvideUsedModelsImpl(ClearInstanceValueOperation operation)
    {
        yield break;
    }

    protected override IEnumerable<ModelId> ProvideModifiedModelsImpl(ClearInstanceValueOperation operation)
    {
        Guard.ThrowIf.Argument.IsNull(operation, nameof(operation));
        return operation.FieldId.FamilyId.AsUntyped().GetModels();
    }

    protected override IEnumerable<InstanceFieldId> ProvideModifiedFieldsImpl(ClearInstanceValueOperation operation)
    {
        Guard.ThrowIf.Argument.IsNull(operation, nameof(operation));
        yield return operation.FieldId;
    }
}
