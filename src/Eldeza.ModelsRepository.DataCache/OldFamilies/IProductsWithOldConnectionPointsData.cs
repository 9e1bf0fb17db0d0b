using Eldeza.ModelsRepository.DataProvider;

namespace Eldeza.ModelsRepository.DataCache.OldFamilies;

/// <summary>
///     Изделия, в которых имеются семейства с просроченными конекторами
/// </summary>
public interface IProductsWithOldConnectionPointsData
{
    /// <summary>
    ///     Изделия с семействами, содержащими просроченные конекторы
    /// </summary>
    IReadOnlyDictionary<RepositoryObjectId, ProductWithOldConnectionPoints> IncorrectProducts { get; }
}
