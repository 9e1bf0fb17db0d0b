/*
 * Base class for dependency providers that each handle one operation type. Each public method
 * takes the base Operation, rejects null, casts to TOperation and delegates to the matching
 * abstract Impl method. OperationType exposes TOperation so an aggregating provider can key
 * instances by it.
 */
using System;
using System.Collections.Generic;
using Eldeza.Collaboration.Core.Operations;
using Eldeza.ModelsRepository.DataProvider;

namespace Eldeza.Collaboration.Merge.Detectors.Utilities.OperationDependenciesProvider;


internal abstract class ConcurrentSpecificOperationDependenciesProvider<TOperation> : IConcurrentSpecificOperationDependenciesProvider
    where TOperation : Operation
{
    /// <summary>
    /// This is the exact generic argument, so a provider is keyed by TOperation itself and not by
    /// any subtype.
    /// </summary>
    public Type OperationType => typeof(TOperation);


    public IEnumerable<RepositoryObjectId> ProvideUsedObjects(Operation operation)
    {
        Guard.ThrowIf.Argument.IsNull(operation);
        // The explicit cast throws InvalidCastException if the operation is neither TOperation nor
        // derived from it; the other four methods behave the same way.
        return ProvideUsedObjectsImpl((TOperation)operation);
    }


    public IEnumerable<RepositoryObjectId> ProvideModifiedObjects(Operation operation)
    {
        Guard.ThrowIf.Argument.IsNull(operation);
        return ProvideModifiedObjectsImpl((TOperation)operation);
    }


    public IEnumerable<ModelId> ProvideUsedModels(Operation operation)
    {
        Guard.ThrowIf.Argument.IsNull(operation);
        return ProvideUsedModelsImpl((TOperation)operation);
    }


    public IEnumerable<ModelId> ProvideModifiedModels(Operation operation)
    {
        Guard.ThrowIf.Argument.IsNull(operation);
        return ProvideModifiedModelsImpl((TOperation)operation);
    }


    public IEnumerable<InstanceFieldId> ProvideModifiedFields(Operation operation)
    {
        Guard.ThrowIf.Argument.IsNull(operation);
        return ProvideModifiedFieldsImpl((TOperation)operation);
    }


    /// <summary>
    /// Subclasses receive an operation that is already non-null and typed, and report the objects,
    /// models and fields it uses or modifies.
    /// </summary>
    protected abstract IEnumerable<RepositoryObjectId> ProvideUsedObjectsImpl(TOperation operation);
    protected abstract IEnumerable<RepositoryObjectId> ProvideModifiedObjectsImpl(TOperation operation);
    protected abstract IEnumerable<ModelId> ProvideUsedModelsImpl(TOperation operation);
    protected abstract IEnumerable<ModelId> ProvideModifiedModelsImpl(TOperation operation);
    protected abstract IEnumerable<InstanceFieldId> ProvideModifiedFieldsImpl(TOperation operation);
}
