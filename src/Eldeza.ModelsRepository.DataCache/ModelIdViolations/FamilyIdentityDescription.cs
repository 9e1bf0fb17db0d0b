using Eldeza.ModelsRepository.BasicData;
using Eldeza.ModelsRepository.DataProvider;

namespace Eldeza.ModelsRepository.DataCache.ModelIdViolations
{
	/// <summary>
	///     Семейство с идентификатором.
	/// </summary>
	/// <param name="ModelId">
	///     Идентификатор модели.
	/// </param>
	/// <param name="FacadeData">
	///     Данные семейства.
	/// </param>
	public sealed record FamilyIdentityDescription(
		ModelId ModelId,
		IDataCacheEntry<IFamilyFacadeData> FacadeData);
}
