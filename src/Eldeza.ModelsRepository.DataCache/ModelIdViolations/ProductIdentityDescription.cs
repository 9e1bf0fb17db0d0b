using Eldeza.ModelsRepository.BasicData;
using Eldeza.ModelsRepository.DataProvider;

namespace Eldeza.ModelsRepository.DataCache.ModelIdViolations
{
	/// <summary>
	///     Продукт с идентификатором.
	/// </summary>
	/// <param name="ModelId">
	///     Идентификатор модели.
	/// </param>
	/// <param name="Name">
	///     Наименование модели.
	/// </param>
	public sealed record ProductIdentityDescription(
		ModelId ModelId,
		IDataCacheEntry<IProductName> Name);
}
