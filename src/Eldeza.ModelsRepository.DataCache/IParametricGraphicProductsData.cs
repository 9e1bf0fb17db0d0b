using Eldeza.ModelsRepository.DataCache.PropertyPage;
using Eldeza.ModelsRepository.DataProvider;

namespace Eldeza.ModelsRepository.DataCache;

/// <summary>
///     Изделия репозитория с непустой контуристикой
/// </summary>
public interface IParametricGraphicProductsData : IDataWithInnerEntries
{
    /// <summary>
    ///     Содержимое контуруса
    /// </summary>
    IReadOnlyDictionary<ModelId, byte[]> ParametricGraphicProducts { get; }
}
