using Eldeza.ModelsRepository.DataProvider;

namespace Eldeza.ModelsRepository.DataCache;

/// <summary>
///     Изделия репозитория с множественными графическими семействами, содержащими контуры
/// </summary>
public interface IProductsWithMultipleStaticGraphicFamiliesData
{
    /// <summary>
    ///     Изделия с множественными графическими семействами
    /// </summary>
    IReadOnlyDictionary<RepositoryObjectId, ProductWithMultipleStaticGraphicFamilies> IncorrectProducts { get; }
}
