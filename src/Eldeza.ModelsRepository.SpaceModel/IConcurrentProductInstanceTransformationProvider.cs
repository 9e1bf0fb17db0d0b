using Eldeza.ModelsRepository.Connection;
using Eldeza.ModelsRepository.DataProvider;

namespace Eldeza.ModelsRepository.SpaceModel;

/// <summary>
/// Gives the placement of a product instance in the model, folding the transformations of the
/// instances that contain it, and the families and fields that placement depends on.
/// </summary>
public interface IConcurrentProductInstanceTransformationProvider
{
    /// <summary>
    /// The instance's transformation with those of every enclosing instance applied.
    /// </summary>
    Prisarix.Common.ValueObjects.Common.TransformationMatrix GetProductInstanceTransformation(IRepositoryReadAccess repositoryReadAccess, ProductInstanceId productInstanceId);

    /// <summary>
    /// The transformation families the placement reads, innermost first.
    /// </summary>
    List<FamilyId> GetProductInstanceTransformationDependenciesFamilyIds(IRepositoryReadAccess repositoryReadAccess, ProductInstanceId productInstanceId);

    /// <summary>
    /// The transformation fields the placement reads, innermost first.
    /// </summary>
    List<InstanceFieldId> GetProductInstanceTransformationDependenciesInstanceFieldIds(IRepositoryReadAccess repositoryReadAccess, ProductInstanceId productInstanceId);
}
