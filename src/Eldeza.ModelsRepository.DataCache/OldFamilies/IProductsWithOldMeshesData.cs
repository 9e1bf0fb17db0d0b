using Eldeza.ModelsRepository.DataProvider;

namespace Eldeza.ModelsRepository.DataCache.OldFamilies;

/// <summary>
///     Изделия, в которых имеются семейства с просроченной сеткой, директив, соединений
/// </summary>
public interface IProductsWithOldMeshesData
{
    /// <summary>
    ///     Изделия с семействами, содержащими просроченные сетки, директива, соединения
    /// </summary>
    IReadOnlyDictionary<RepositoryObjectId, ProductWithOldMeshes> IncorrectProducts { get; }
}
