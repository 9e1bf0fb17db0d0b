using Prisarix.Collections.WriteProtected.Constant.List;

namespace Eldeza.ModelsRepository.DataCache;

/// <summary>
///     Устаревшие шаблоны выносок в Проекте
/// </summary>
public interface IProjectOutdatedLeaderTemplatesData : IDataWithInnerEntries
{
    /// <summary>
    ///     Данные устаревших шаблонов выносок
    /// </summary>
    ConstantList<IDataCacheEntry<IOutdatedLeaderTemplateData>> OutdatedLeaderTemplates { get; }
}
