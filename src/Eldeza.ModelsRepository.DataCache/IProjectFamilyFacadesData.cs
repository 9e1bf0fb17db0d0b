using Eldeza.ModelsRepository.BasicData;
using Prisarix.Collections.WriteProtected.Constant.List;

namespace Eldeza.ModelsRepository.DataCache;

/// <summary>
///     Данные фасадов, доступные в Проекте
/// </summary>
public interface IProjectFamilyFacadesData : IDataWithInnerEntries
{
    /// <summary>
    ///     Фасады семейств всех изделий
    /// </summary>
    IReadOnlyList<IDataCacheEntry<IFamilyFacadeData>> Facades { get; }
}
