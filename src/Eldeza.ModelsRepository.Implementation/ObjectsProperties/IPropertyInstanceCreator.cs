using Eldeza.ExpressionEvaluator;
using Eldeza.ModelsRepository.Connection;
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.ModelsRepository.ObjectsProperties;

namespace Eldeza.ModelsRepository.Implementation.ObjectsProperties;

/// <summary>
/// Creates the property instance of one value type; the factory picks the creator by the property's value type.
/// </summary>
internal interface IPropertyInstanceCreator
{
    IPropertyInstance CreatePropertyInstance(
        InstanceFieldId instanceFieldId,
        IRepositoryConnectionDataAccess connectionDataAccess,
        IPropertyDescription repositoryPropertyDescription,
        IConcurrentPropertyInstanceValueProvider propertyInstanceValueProvider,
        IConcurrentDependencyRemover dependencyRemover);
}
