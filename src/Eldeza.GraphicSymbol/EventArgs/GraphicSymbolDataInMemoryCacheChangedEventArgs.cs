using System;

namespace Eldeza.GraphicSymbol.EventArgs;

/// <summary>   
/// Аргументы события об изменении кэша в памяти   
/// </summary>   
/// <remarks>   
/// SRS: Eldeza.GraphicSymbols-DataModel-DataInMemoryCache-01   
/// </remarks>   
public sealed class GraphicSymbolDataInMemoryCacheChangedEventArgs : System.EventArgs
{
    /// <summary>   
    /// Инициализирует новый экземпляр <see cref="GraphicSymbolDataInMemoryCacheChangedEventArgs"/>.   
    /// </summary>   
    /// <param name="data">Данные</param>   
    /// <param name="oldHierarchy">Старые значения иерархии</param>   
    /// <param name="oldPath">Старый путь к файлу</param>   
    public GraphicSymbolDataInMemoryCacheChangedEventArgs(
        GraphicSymbolData data,
        string? oldHierarchy,
        string? oldPath)
    {
        // Data is stored without a null check, unlike the other event argument classes; the old
        // hierarchy and old path may be null, so handlers must check them before comparing with
        // the new values.
        Data = data;
        OldHierarchy = oldHierarchy;
        OldPath = oldPath;
    }

    /// <summary>   
    /// Позволяет получить данные   
    /// </summary>   
    public GraphicSymbolData Data { get; }

    /// <summary>   
    /// Позволяет получить старые значения иерархии   
    /// </summary>   
    public string? OldHierarchy { get; }

    /// <summary>   
    /// Позволяет получить старый путь к файлу   
    /// </summary>   
    public string? OldPath { get; }
}
