using System.Diagnostics.CodeAnalysis;

namespace Eldeza.GraphicSymbol;

/// <summary>   
/// Интерфейс компонента, отвечающего за предоставление метаданных графического символа   
/// </summary>   
/// <remarks>   
/// SRS: GraphicSymbols-DataModel-GlobalFileCache-01   
/// </remarks>   
public interface IGraphicSymbolGlobalFileCache
{
    /// <summary>   
    /// Получить метаданные графического символа. Если метаданные отсутствуют, то они будут созданы.   
    /// </summary>   
    /// <param name="file">Путь к файлу графического символа</param>   
    /// <param name="data">Возвращаемые метаданные графического символа</param>   
    /// <returns>true, если метаданные успешно предоставлены, иначе false</returns>   
    bool TryProvide(
        string file,
        [MaybeNullWhen(false)] out GraphicSymbolData data);
}
