using Eldeza.ModelsRepository.BasicData;
using Prisarix.Collections.WriteProtected.Constant.List;

namespace Eldeza.ServerUtils.ProgramRepository.Products;

/// <summary>
/// Конкурентный поставщик продуктов.
/// </summary>
public interface IConcurrentProgramProductProvider
{
    /// <summary>
    /// Предоставить продукты.
    /// </summary>
    ConstantList<IProgramProductData> GetProducts();
}
