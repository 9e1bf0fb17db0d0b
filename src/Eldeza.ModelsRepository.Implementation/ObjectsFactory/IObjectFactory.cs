using Eldeza.ModelsRepository.Connection;
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.ModelsRepository.Objects;

namespace Eldeza.ModelsRepository.Implementation.ObjectsFactory
{
    /// <summary>
    /// Creates repository objects, with the child objects they own, through a connection's data access.
    /// </summary>
    internal interface IObjectFactory
    {
        /// <summary>
        /// Builds the object of an instance already stored in the repository.
        /// </summary>
        IRepositoryObject CreateObjectInstance(IRepositoryConnectionDataAccess connection, IDataDescriptor dataDescriptor, InstanceId id);

        /// <summary>
        /// Stores a new object of type <typeparamref name="T"/> with its children under the given target id.
        /// </summary>
        T NewObjectWithTargetId<T>(IRepositoryConnectionDataAccess connection, RepositoryObjectId targetId)
            where T : class, IRepositoryObject;

        /// <summary>
        /// Stores a new object of type <typeparamref name="T"/> with its children in the model, cloned from <paramref name="cloneFrom"/> when given.
        /// </summary>
        T NewObject<T>(IRepositoryConnectionDataAccess connection, ModelId modelId, IReadOnlyRepositoryObject? cloneFrom)
            where T : class, IRepositoryObject;
    }
}
