using Eldeza.ModelsRepository.DataProvider;

namespace Eldeza.ModelsRepository.Objects;

/// <summary>
/// Descriptor of a stored object kind named by its implementation, its data and its write and read
/// interfaces; a repository object's constructor takes it as its third parameter.
/// </summary>
public interface IDataDescriptor<out TObject, out TObjectData, out TWriteIface, out TReadIface>
    : IDataDescriptor<TObjectData>
    where TObjectData : class, IDataFields, new();
