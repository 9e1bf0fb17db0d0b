using Eldeza.ModelsRepository.DataProvider;

namespace Eldeza.FamiliesExplorer;

/// <summary>
/// Фильтр семейств, доступных для выбора.
/// </summary>
public interface IFamilyAllowabilityFilter
{
    /// <summary>
    /// Показывает, доступно ли семейство для выбора.
    /// </summary>
    bool IsFamilyAllowed(FamilyFacadeId facadeId);
}
