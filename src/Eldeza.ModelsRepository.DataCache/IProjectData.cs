using Prisarix.Collections.WriteProtected.Constant.List;

namespace Eldeza.ModelsRepository.DataCache;

/// <summary>
///     Данные Проекта
/// </summary>
public interface IProjectData : IDataWithInnerEntries
{
    /// <summary>
    ///     Данные изделий, входящих в проект
    /// </summary>
    IReadOnlyList<IDataCacheEntry<IProductData>> Products { get; }
}
