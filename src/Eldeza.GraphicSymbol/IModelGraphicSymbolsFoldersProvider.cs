namespace Eldeza.GraphicSymbol;

/// <summary>   
/// Интерфейс провайдера папок графических символов в модели   
/// </summary>   
/// <remarks>   
/// SRS: Eldeza.GraphicSymbols-DataModel-GlobalFileCache-05   
/// </remarks>   
internal interface IModelGraphicSymbolsFoldersProvider : IGraphicSymbolsFoldersProvider
{
    /// <summary>   
    /// Путь к папке графических символов в модели    
    /// </summary>    
    string GraphicSymbolsFolder { get; }
}
