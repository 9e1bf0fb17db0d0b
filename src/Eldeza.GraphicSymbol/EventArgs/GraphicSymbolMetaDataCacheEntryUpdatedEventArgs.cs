using Prisarix.Common.Guard;
using System;

namespace Eldeza.GraphicSymbol.EventArgs;

/// <summary>   
/// Аргументы события об обновлении кэша в памяти для метаданных для документа графического символа   
/// </summary>   
public sealed class GraphicSymbolMetaDataCacheEntryUpdatedEventArgs : System.EventArgs
{
    /// <summary>   
    /// Инициализирует новый экземпляр <see cref="GraphicSymbolMetaDataCacheEntryUpdatedEventArgs"/>.   
    /// </summary>   
    /// <param name="documentPath">Путь документа</param>   
    public GraphicSymbolMetaDataCacheEntryUpdatedEventArgs(
        string documentPath)
    {
        // A null document path throws here, so handlers can rely on DocumentPath never being null.
        ThrowIf.Argument.IsNull(documentPath);

        DocumentPath = documentPath;
    }

    /// <summary>   
    /// Позвоялет получить путь к документу   
    /// </summary>   
    public string DocumentPath { get; }
}
