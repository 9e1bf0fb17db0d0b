using Prisarix.Common.Guard;
using System;

namespace Eldeza.GraphicSymbol.EventArgs;

/// <summary>   
/// Аргументы события об удалении графического символа   
/// </summary>   
public sealed class GraphicSymbolRemovedEventArgs : System.EventArgs
{
    /// <summary>   
    /// Инициализирует новый экземпляр <see cref="GraphicSymbolRemovedEventArgs"/>.   
    /// </summary>   
    /// <param name="path">Путь</param>   
    public GraphicSymbolRemovedEventArgs(string path)
    {
        // A null path is rejected at construction, so Path is never null for handlers.
        ThrowIf.Argument.IsNull(path);

        Path = path;
    }

    /// <summary>   
    /// Позволяет получить путь   
    /// </summary>   
    public string Path { get; }
}
