namespace Eldeza.ModelsRepository.DataCache.Diagnostics;

/// <summary>
///     Представляет приемник записей операции изменения данных кеша
/// </summary>
public interface IDataCacheWriteListener
{
    /// <summary>
    ///     Вызывает событие, которое срабатывает при изменении данных
    /// </summary>
    /// <param name="dataType">Тип данных</param>
    /// <param name="entry">Запись кеша с данными</param>
    void OnDataChanged(Type dataType, IDataCacheEntry<object> entry);
}
