/*
 * Forwards each of the five dependency queries, unchanged, to the single per-type provider that
 * matches the operation.
 */
using Eldeza.Collaboration.Core.Operations;
using Eldeza.ModelsRepository.DataProvider;

namespace Eldeza.Collaboration.Merge.Detectors.Utilities.OperationDependenciesProvider;

/// <summary>
/// Answers through the provider registered for the operation's type.
/// </summary>
internal sealed partial class ConcurrentOperationDependenciesProvider
{
    /// <summary>
    /// Nothing is cached, so the provider is looked up again on every call.
    /// </summary>
    public IEnumerable<RepositoryObjectId> ProvideUsedObjects(Operation operation) => GetProvider(operation).ProvideUsedObjects(operation);

    public IEnumerable<RepositoryObjectId> ProvideModifiedObjects(Operation operation) => GetProvider(operation).ProvideModifiedObjects(operation);

    public IEnumerable<ModelId> ProvideUsedModels(Operation operation) => GetProvider(operation).ProvideUsedModels(operation);

    public IEnumerable<ModelId> ProvideModifiedModels(Operation operation) => GetProvider(operation).ProvideModifiedModels(operation);

    public IEnumerable<InstanceFieldId> ProvideModifiedFields(Operation operation) => GetProvider(operation).ProvideModifiedFields(operation);

    /// <summary>
    /// Looks up the key with GetOperationType rather than GetType, so a
    /// SetValueOperation&lt;int&gt; reaches the provider registered for SetValueOperation, and one
    /// provider serves every closed generic form.
    /// </summary>
    private IConcurrentSpecificOperationDependenciesProvider GetProvider(Operation operation) => _providers[operation.GetOperationType()];
}
