namespace Eldeza.GraphicSymbol;

/// <summary>   
/// Общий интерфейс провайдера папок графических символов   
/// </summary>   
/// <remarks>   
/// SRS: GraphicSymbols-DataModel-GlobalFileCache-05   
/// </remarks>   
public interface IGraphicSymbolsFoldersProvider
{
    /// <summary>   
    /// Предоставить путь к папке графических символов   
    /// </summary>   
    string GraphicSymbolsFolder { get; }

    /// <summary>   
    /// Предоставить путь к папке кэша для файла графического символа   
    /// </summary>   
    /// <param name="originalFileName">Полный путь к документу графического символа</param>   
    /// <returns>Путь к папке с файлами кэша для документа</returns>   
    string GetGraphicSymbolsCacheFolder(string originalFileName);
}
