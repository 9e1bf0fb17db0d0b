namespace Eldeza.Sorter;

/// <summary>
/// Выполняет хранение информации о порядке представления элементов меню.
/// </summary>
public interface IConcurrentMenuGroupedOrderingStorage
{
    /// <summary>
    /// Загружает информацию о порядке представления элементов меню.
    /// </summary>
    /// <returns>Индексы элементов</returns>
    IReadOnlyList<MenuGroupedOrderingEntry> LoadEntries();
    
    /// <summary>
    /// Сохраняет информацию о порядке представления элементов меню.
    /// </summary>
    /// <param name="entries">Индексы элементов</param>
    void SaveEntries(IReadOnlyList<MenuGroupedOrderingEntry> entries);
    
    /// <summary>
    /// Выполняет проверку существования файла с информацией о порядке отображения элементов меню.
    /// </summary>
    /// <returns>True, если файл существует, в противном случае - false</returns>
    bool IsFileExists();
}
