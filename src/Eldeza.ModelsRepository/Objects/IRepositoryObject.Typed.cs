using Eldeza.ModelsRepository.DataProvider;

namespace Eldeza.ModelsRepository.Objects;

/// <summary>
/// A repository object stored as data of the given kind.
/// </summary>
public interface IRepositoryObject<out TObjectData> : IRepositoryObject
    where TObjectData : class, IDataFields, new()
{
    /// <summary>
    /// The descriptor of the object's kind.
    /// </summary>
    public IDataDescriptor DataDescriptor { get; }
}
