using Prisarix.Collections.WriteProtected.Constant.List;
using Eldeza.ModelsRepository.BasicData;

namespace Eldeza.ModelsRepository.DataCache;

/// <summary>
///     Данные семейств изделия
/// </summary>
public interface IProductFamiliesData : IDataWithInnerEntries
{
    /// <summary>
    ///     Фасады семейств изделия
    /// </summary>
    ConstantList<IDataCacheEntry<IFamilyFacadeData>> Facades { get; }
}
