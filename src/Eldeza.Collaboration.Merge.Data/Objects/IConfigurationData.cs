using Eldeza.ModelsRepository.DataProvider;

namespace Eldeza.Collaboration.Merge.Data.Objects;

/// <summary>
/// Данные конфигурации.
/// </summary>
public interface IConfigurationData : IRepositoryRootObjectData
{
	/// <summary>
	/// Идентификатор модели, к которой относится конфигурация.
	/// </summary>
	public ModelId ModelId { get; }

	/// <summary>
	/// Описание конфигурации.
	/// </summary>
	public string? Description { get; }
}
