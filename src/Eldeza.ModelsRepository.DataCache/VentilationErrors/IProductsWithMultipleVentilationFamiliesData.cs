using Eldeza.ModelsRepository.DataProvider;

namespace Eldeza.ModelsRepository.DataCache.VentilationErrors;

/// <summary>
///     Изделия репозитория с множественными линейными вентиляционными семействами
/// </summary>
public interface IProductsWithMultipleVentilationFamiliesData
{
    /// <summary>
    ///     Изделия с множественными линейными вентиляционными семействами
    /// </summary>
    IReadOnlyDictionary<RepositoryObjectId, ProductWithMultipleVentilationFamilies> IncorrectProducts { get; }
}
