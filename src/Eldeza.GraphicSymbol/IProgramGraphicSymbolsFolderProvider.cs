namespace Eldeza.GraphicSymbol;

/// <summary>   
/// Интерфейс провайдера папок графических символов в программе   
/// </summary>   
/// <remarks>   
/// SRS: Eldeza.GraphicSymbols-DataModel-GlobalFileCache-05   
/// </remarks>   
internal interface IProgramGraphicSymbolsFolderProvider : IGraphicSymbolsFoldersProvider
{
    /// <summary>   
    /// Путь к папке  графических символов в программе   
    /// </summary>   
    string GraphicSymbolsFolder { get; }
}
