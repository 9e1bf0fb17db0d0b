using Eldeza.ModelsRepository.BasicData;
using Prisarix.Collections.WriteProtected.Constant.List;

namespace Eldeza.ModelsRepository.DataCache;

/// <summary>
///     Стандартные изделия
/// </summary>
public interface IStandardProductsData
{
    /// <summary>
    ///     Стандартные изделия конкретного типа
    /// </summary>
    ConstantList<IProgramProductData> Products { get; }
}
