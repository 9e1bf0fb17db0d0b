using Eldeza.FamiliesExplorer.Interfaces;

namespace Eldeza.FamiliesExplorer;

/// <summary>
/// Хранит текущий снимок данных фасадов семейств.
/// </summary>
public interface IConcurrentActualFamilyFacadesDataHolder
{
    /// <summary>
    /// Заменяет снимок.
    /// </summary>
    void SetData(IActualFamilyFacadesData facadesData);

    /// <summary>
    /// Сбрасывает снимок.
    /// </summary>
    void ResetData();
}
