using Prisarix.Collections.WriteProtected.Constant.List;

namespace Eldeza.ModelsRepository.DataCache;

/// <summary>
///     Стандартные изделия
/// </summary>
public interface IStandardProductsByFamiliesTypeData
{
    /// <summary>
    ///     Стандартные изделия, в которых имеются семейства такого типа
    /// </summary>
    IReadOnlyDictionary<Type, IStandardProductsData> ProductsByFamiliesType { get; }
}
