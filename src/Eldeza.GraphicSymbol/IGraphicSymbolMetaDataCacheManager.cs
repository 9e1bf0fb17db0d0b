namespace Eldeza.GraphicSymbol;

/// <summary>   
/// Интерфейс менеджера кэша метаданных графического символа   
/// </summary>   
public interface IGraphicSymbolMetaDataCacheManager
{
    /// <summary>   
    /// Сохранить метаданные   
    /// </summary>   
    /// <param name="metaData">Метаданные графического символа</param>   
    /// <param name="filePath">Путь к файлу кэша с метаинформацией</param>   
    void SaveMetaData(
        GraphicSymbolMetaData metaData,
        string filePath);

    /// <summary>   
    /// Загрузить метаданные из файла   
    /// </summary>   
    /// <param name="filePath">Путь к файлу кэша с метаинформацией</param>   
    /// <returns>Метаинформация графического символа</returns>   
    GraphicSymbolMetaData LoadMetaData(
        string filePath);
}
