namespace Eldeza.FamiliesExplorer.Interfaces;

/// <summary>
/// Конкурентный поставщик текущего снимка данных фасадов семейств.
/// </summary>
public interface IConcurrentActualFamilyFacadesDataProvider
{
    /// <summary>
    /// Возвращает текущий снимок; пока данных нет, пустой.
    /// </summary>
    IActualFamilyFacadesData GetActualFamilyFacadesData();
}
