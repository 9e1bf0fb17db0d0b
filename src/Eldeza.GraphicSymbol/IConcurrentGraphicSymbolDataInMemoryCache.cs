using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;

namespace Eldeza.GraphicSymbol;

/// <summary>   
/// Интерфейс для наследников <see cref="IConcurrentAccessor"/> и реализующих кэширование   
/// данных <see cref="IGraphicSymbolProvider"/> в памяти   
/// </summary>   
/// <remarks>   
/// SRS: Graphicsymbols-DataModel-DataInMemoryCache-01   
/// </remarks>   
public interface IConcurrentGraphicSymbolDataInMemoryCache
{
    /// <summary>   
    /// Предоставить все данные   
    /// </summary>   
    /// <returns>Данные с метаинформацией</returns>   
    IReadOnlyList<GraphicSymbolData> Provide();

    /// <summary>   
    /// Попробовать получить графический символ по имени   
    /// </summary>   
    /// <param name="path">Путь</param>   
    /// <param name="data">Данные с метаинформацией</param>   
    /// <returns>true, если получилось получить данные графического символа с метаинформацией по его имени, иначе false</returns>   
    bool TryGetGraphicSymbolByPath(
        string path,
        [MaybeNullWhen(false)] out GraphicSymbolData data);

    /// <summary>   
    /// Добавить или обновить данные   
    /// </summary>   
    /// <param name="data">Данные с метаинформацией</param>   
    void AddOrUpdate(GraphicSymbolData data);
}
