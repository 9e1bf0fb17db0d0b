namespace Eldeza.ModelsRepository.DataProvider.Fields;

/// <summary>
/// Параметр контейнера
/// </summary>
public interface IDataField
{
    /// <summary>
    /// Получить значение параметра
    /// </summary>
    /// <returns> Параметр контейнера </returns>
    object? GetValue();
}
