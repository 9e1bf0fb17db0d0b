using Eldeza.ModelsRepository.DataProvider;

namespace Eldeza.ModelsRepository.DataCache.FamilyExclusivityViolation
{
	/// <summary>
	///     Комбинация идентификатора компонента и семейства.
	/// </summary>
	/// <param name="ComponentId">
	///     Идентификатор компонента.
	/// </param>
	/// <param name="FacadeId">
	///     Идентификатор семейства.
	/// </param>
	public record struct ComponentIdFacadeIdCombination(InstanceId ComponentId, FamilyFacadeId FacadeId);
}
