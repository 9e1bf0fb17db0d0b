using System.ComponentModel;
using Eldeza.ModelsRepository.Connection;
using Eldeza.ModelsRepository.DataProvider;

namespace Eldeza.ModelsRepository.Objects.Implementation
{
  /// <summary>
  /// Base class for the repository objects that are the roots of a model's object graph.
  /// </summary>
  /// <typeparam name="TObjectData">Type of data fields.</typeparam>
  [EditorBrowsable(EditorBrowsableState.Never)]
  public abstract class RepositoryRootObject<TObjectData> : RepositoryObject<TObjectData>, IReadWriteRepositoryRootObject, IReadOnlyRepositoryRootObject
    where TObjectData : class, IDataFields, new()
  {
    /// <summary>
    /// Constructor.
    /// </summary>
    /// <param name="id">Identifier of the repository object.</param>
    /// <param name="connectionDataAccess">Data access of the repository connection.</param>
    /// <param name="dataDescriptor">Descriptor of the data fields.</param>
    protected RepositoryRootObject(in InstanceId id, IRepositoryConnectionDataAccess connectionDataAccess, IDataDescriptor<RepositoryObject<TObjectData>, TObjectData, IReadWriteRepositoryObject, IReadOnlyRepositoryObject> dataDescriptor)
      : base(id, connectionDataAccess, dataDescriptor)
    {
    }

    /// <summary>
    /// Gets read-only projection of this root object.
    /// </summary>
    /// <returns>A read-only view of the read-write repository root object.</returns>
    public new IReadOnlyRepositoryRootObject AsReadOnly() => this;
  }
}
