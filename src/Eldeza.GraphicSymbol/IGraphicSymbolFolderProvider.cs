namespace Eldeza.GraphicSymbol;

/// <summary>   
/// Интерфейс провайдера папок графических символов в модели и программе   
/// </summary>   
/// <remarks>   
/// SRS: GraphicSymbols-DataModel-GlobalFileCache-01   
/// </remarks>   
public interface IGraphicSymbolFolderProvider
{
    /// <summary>   
    /// Получить путь к папке метаданных графического символа   
    /// </summary>   
    /// <param name="filePath">Путь к файлу графического символа</param>   
    /// <returns>Путь к папке метаданных</returns>   
    string GetMetadataFolder(string filePath);

    /// <summary>   
    /// Путь к папке Model, которая находится в папке Program   
    /// </summary>   
    string ModelFolder { get; }

    /// <summary>   
    /// Путь к папке Program, которая находится относительно каталога Eldeza   
    /// </summary>   
    string ProgramFolder { get; }

    /// <summary>   
    /// Путь относится к графическому типу, который хранится в папке модели   
    /// </summary>   
    bool IsModelGraphicSymbol(string path);
}
