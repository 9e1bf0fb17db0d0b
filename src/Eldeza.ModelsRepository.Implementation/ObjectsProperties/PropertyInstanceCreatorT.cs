/*
 * Builds a PropertyInstance<T> for one fixed value type T and passes every argument through
 * unchanged. The factory picks such a creator from a table keyed by the property's value type.
 */
using Eldeza.ModelsRepository.Connection;
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.ModelsRepository.ObjectsProperties;
using Prisarix.Common.CodeConventions.Attributes;
using Prisarix.Common.Guard;
using Eldeza.ExpressionEvaluator;

namespace Eldeza.ModelsRepository.Implementation.ObjectsProperties;

[UsedImplicitly]
sealed class PropertyInstanceCreatorT<T> : IPropertyInstanceCreator
{
    public IPropertyInstance CreatePropertyInstance(
        InstanceFieldId instanceFieldId,
        IRepositoryConnectionDataAccess connectionDataAccess,
        IPropertyDescription repositoryPropertyDescription,
        IConcurrentPropertyInstanceValueProvider propertyInstanceValueProvider,
        IConcurrentDependencyRemover dependencyRemover)
    {
        // instanceFieldId is not checked; each of the other four arguments is rejected when null
        // before any instance is built.
        Guard.ThrowIf.Argument.IsNull(connectionDataAccess, nameof(connectionDataAccess));
        Guard.ThrowIf.Argument.IsNull(repositoryPropertyDescription, nameof(repositoryPropertyDescription));
        Guard.ThrowIf.Argument.IsNull(propertyInstanceValueProvider, nameof(propertyInstanceValueProvider));
        Guard.ThrowIf.Argument.IsNull(dependencyRemover, nameof(dependencyRemover));

        return new PropertyInstance<T>(
            instanceFieldId,
            connectionDataAccess,
            repositoryPropertyDescription,
            propertyInstanceValueProvider,
            dependencyRemover);
    }
}
