using Eldeza.Collaboration.Core.Operations;
using Eldeza.ModelsRepository.DataProvider;

namespace Eldeza.Collaboration.Merge.Detectors.Utilities.OperationDependenciesProvider;

/// <summary>
/// Tells which objects, models and fields an operation uses and modifies.
/// </summary>
internal interface IConcurrentOperationDependenciesProvider
{
    /// <summary>
    /// The objects the operation refers to.
    /// </summary>
    IEnumerable<RepositoryObjectId> ProvideUsedObjects(Operation operation);

    /// <summary>
    /// The objects the operation changes.
    /// </summary>
    IEnumerable<RepositoryObjectId> ProvideModifiedObjects(Operation operation);

    /// <summary>
    /// The models the operation refers to.
    /// </summary>
    IEnumerable<ModelId> ProvideUsedModels(Operation operation);

    /// <summary>
    /// The models the operation changes.
    /// </summary>
    IEnumerable<ModelId> ProvideModifiedModels(Operation operation);

    /// <summary>
    /// The instance fields the operation changes.
    /// </summary>
    IEnumerable<InstanceFieldId> ProvideModifiedFields(Operation operation);
}
