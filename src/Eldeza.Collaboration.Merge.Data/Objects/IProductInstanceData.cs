using Eldeza.ModelsRepository.DataProvider;

namespace Eldeza.Collaboration.Merge.Data.Objects;

/// <summary>
/// Экземпляр изделия.
/// </summary>
public interface IProductInstanceData : IRepositoryObjectData
{
	/// <summary>
	/// Идентификатор экземпляра изделия.
	/// </summary>
	public new ProductInstanceId Id { get; }

	/// <summary>
	/// Имя экземпляра изделия.
	/// </summary>
	public string Name { get; }

	/// <summary>
	/// Внешнее вложение экземпляра изделия.
	/// </summary>
	public OneOfProductInstanceCompositionsData OuterComposition { get; }

	/// <summary>
	/// Изделие, экземпляром которого является объект.
	/// </summary>
	public IProductData Product { get; }
}
