using Eldeza.ModelsRepository.BasicData;
using Prisarix.Collections.WriteProtected.Constant.Dictionary;
using Prisarix.Collections.WriteProtected.Constant.List;

namespace Eldeza.ServerUtils.ProgramRepository.Products;

/// <summary>
/// Конкурентный поставщик данных по продуктам, специфичным для репозитория стандартных продуктов.
/// </summary>
public interface IConcurrentStandardProductsRepositoryDataProvider
    : IConcurrentProgramProductProvider
{
    /// <summary>
    /// Получить продукты по типу семейства.
    /// </summary>
    ConstantDictionary<Type, ConstantList<IProgramProductData>> GetProductsByFamilies();
}
