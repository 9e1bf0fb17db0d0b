namespace Eldeza.GraphicSymbol;

/// <summary>   
/// Интерфейс компонента, проверяющего актуальность кэша графического символа   
/// </summary>   
/// <remarks>   
/// SRS: Eldeza.GraphicSymbols-DataModel-GlobalFileCache-08   
/// </remarks>   
public interface IGraphicSymbolCacheValidator
{
    /// <summary>   
    /// Проверка актуальности кэша   
    /// </summary>   
    /// <param name="graphicSymbolPath">Полный путь к документу графического символа</param>   
    /// <param name="metaDataFile">Путь к файлу метаинформации графического символа</param>   
    /// <param name="previewFile">Путь к файлу превью графического символа</param>   
    /// <returns>true, если кэш актуален, иначе false</returns>   
    bool IsUpToDate(
        string graphicSymbolPath,
        string metaDataFile,
        string previewFile);
}
