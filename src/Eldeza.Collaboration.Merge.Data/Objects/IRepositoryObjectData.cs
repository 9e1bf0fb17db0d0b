using Eldeza.ModelsRepository.DataProvider;

namespace Eldeza.Collaboration.Merge.Data.Objects;

/// <summary>
/// Объект репозитория.
/// </summary>
public interface IRepositoryObjectData
{
	/// <summary>
	/// Идентификатор объекта.
	/// </summary>
	public InstanceId Id { get; }

	/// <summary>
	/// Идентификатор типа данных объекта.
	/// </summary>
	public DataTypeId DataTypeId { get; }
}
