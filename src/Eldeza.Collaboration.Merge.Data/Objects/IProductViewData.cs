using Eldeza.ModelsRepository.DataProvider;

namespace Eldeza.Collaboration.Merge.Data.Objects;

/// <summary>
/// Вид изделия.
/// </summary>
public interface IProductViewData : IRepositoryObjectData
{
	/// <summary>
	/// Идентификатор вида.
	/// </summary>
	public new ViewId Id { get; }

	/// <summary>
	/// Имя вида.
	/// </summary>
	public string Name { get; }

	/// <summary>
	/// Изделие, к которому относится вид.
	/// </summary>
	public IProductData Product { get; }
}
