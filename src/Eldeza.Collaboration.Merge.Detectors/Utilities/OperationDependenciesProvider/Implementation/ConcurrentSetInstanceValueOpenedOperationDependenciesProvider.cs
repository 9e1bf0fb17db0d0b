/*
 * Reports what an opened instance-value set touches, in the same shape as the plain set and clear
 * cases: nothing is used, and the modified objects, the modified models and the one field are all
 * derived from FieldId.
 */
namespace Eldeza.Collaboration.Merge.Detectors.Utilities.OperationDependenciesProvider.Implementation;

using System.Collections.Generic;
using Eldeza.Core.Container.Attributes;
using Eldeza.Core.Container.LifetimeScopes;
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.Collaboration.Core.Operations;

[InstancePerMatchingLifetimeScope(typeof(IApplicationLifetimeTag))]
internal sealed class ConcurrentSetInstanceValueOpenedOperationDependenciesProvider : 
    ConcurrentSpecificOperationDependenciesProvider<SetInstanceValueOpenedOperation>
{
    protected override IEnumerable<RepositoryObjectId> ProvideUsedObjectsImpl(SetInstanceValueOpenedOperation operation)
    {
        yield break;
    }

    /// <summary>
    /// This returns the family's object sequence directly instead of yielding, so the null guard
    /// throws at call time and the caller receives GetObjects' result as is.
    /// </summary>
    protected override IEnumerable<RepositoryObjectId> ProvideModifiedObjectsImpl(
        SetInstanceValueOpenedOperation operation)
    {
        Guard.ThrowIf.Argument.IsNull(operation, nameof(operation));
        return operation.FieldId.FamilyId.AsUntyped().GetObjects();
    }

    protected override IEnumerable<ModelId> ProvideUsedModelsImpl(SetInstanceValueOpenedOperation operation)
    {
        yield break;
    }

    protected override IEnumerable<ModelId> ProvideModifiedModelsImpl(SetInstanceValueOpenedOperation operation)
    {
        Guard.ThrowIf.Argument.IsNull(operation, nameof(operation));
        return operation.FieldId.FamilyId.AsUntyped().GetModels();
    }

    /// <summary>
    /// This is an iterator, so the guard runs on enumeration; the single field it yields is the
    /// operation's FieldId.
    /// </summary>
    protected override IEnumerable<InstanceFieldId> ProvideModifiedFieldsImpl(
        SetInstanceValueOpenedOperation operation)
    {
        Guard.ThrowIf.Argument.IsNull(operation, nameof(operation));
        yield return operation.FieldId;
    }
}
