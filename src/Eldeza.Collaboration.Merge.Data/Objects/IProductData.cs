using Eldeza.ModelsRepository.DataProvider;

namespace Eldeza.Collaboration.Merge.Data.Objects;

/// <summary>
/// Изделие.
/// </summary>
public interface IProductData : IRepositoryRootObjectData
{
	/// <summary>
	/// Идентификатор изделия.
	/// </summary>
	public new ProductId Id { get; }

	/// <summary>
	/// Идентификатор модели изделия.
	/// </summary>
	public ModelId ModelId { get; }

	/// <summary>
	/// Имя изделия.
	/// </summary>
	public string Name { get; }
}
