/*
 * Reports what setting an instance value touches: no used objects or models, modified objects and
 * models expanded from the field's family id, and the field itself as the one modified field.
 */
namespace Eldeza.Collaboration.Merge.Detectors.Utilities.OperationDependenciesProvider.Implementation;

using System.Collections.Generic;
using Eldeza.Core.Container.Attributes;
using Eldeza.Core.Container.LifetimeScopes;
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.Collaboration.Core.Operations;

[InstancePerMatchingLifetimeScope(typeof(IApplicationLifetimeTag))]
internal sealed class ConcurrentSetInstanceValueOperationDependenciesProvider :
    ConcurrentSpecificOperationDependenciesProvider<SetInstanceValueOperation>
{
    protected override IEnumerable<RepositoryObjectId> ProvideUsedObjectsImpl(SetInstanceValueOperation operation)
    {
        yield break;
    }

    protected override IEnumerable<RepositoryObjectId> ProvideModifiedObjectsImpl(SetInstanceValueOperation operation)
    {
        Guard.ThrowIf.Argument.IsNull(operation, nameof(operation));
        return operation.FieldId.FamilyId.AsUntyped().GetObjects();
    }

    /// <summary>
    /// There is no guard, so a null operation yields an empty sequence rather than throwing.
    /// </summary>
    protected override IEnumerable<ModelId> ProvideUsedModelsImpl(SetInstanceValueOperation operation)
    {
        yield break;
    }

    /// <summary>
    /// This is a direct return, not an iterator, so the guard throws on the call itself, before any
    /// enumeration.
    /// </summary>
    protected override IEnumerable<ModelId> ProvideModifiedModelsImpl(SetInstanceValueOperation operation)
    {
        Guard.ThrowIf.Argument.IsNull(operation, nameof(operation));
        return operation.FieldId.FamilyId.AsUntyped().GetModels();
    }

    /// <summary>
    /// Yields exactly the operation's FieldId; the null check is deferred until enumeration.
    /// </summary>
    protected override IEnumerable<InstanceFieldId> ProvideModifiedFieldsImpl(SetInstanceValueOperation operation)
    {
        Guard.ThrowIf.Argument.IsNull(operation, nameof(operation));
        yield return operation.FieldId;
    }
}
