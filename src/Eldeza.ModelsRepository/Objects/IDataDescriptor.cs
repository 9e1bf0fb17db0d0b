/*
 * Adds typed access to the descriptor's data, a new()-constructible data fields class.
 */
using Eldeza.ModelsRepository.DataProvider;

namespace Eldeza.ModelsRepository.Objects;

public interface IDataDescriptor<out TObjectData> : IDataDescriptor where TObjectData : class, IDataFields, new()
{
	public TObjectData Data { get; }
}
