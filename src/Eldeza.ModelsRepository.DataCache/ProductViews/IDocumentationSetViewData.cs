using Eldeza.ModelsRepository.BasicData.Documentation;

namespace Eldeza.ModelsRepository.DataCache.ProductViews;

/// <summary>
///     Данные представления набора документации
/// </summary>
public interface IDocumentationSetViewData : IProductOwnedViewData
{
    /// <summary>
    ///     Подтип документации
    /// </summary>
    DocumentationSubtype Subtype { get; }

    /// <summary>
    ///     Позиция файла с документацией в наборе
    /// </summary>
    int Position { get; }
}
