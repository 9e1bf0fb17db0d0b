namespace Eldeza.ModelsRepository.DataCache.ModelIdViolations;

/// <summary>
///     Нарушения уникальных обозначений изделия
/// </summary>
public interface IProjectUniqueIdViolationsData : IDataWithInnerEntries
{
    /// <summary>
    ///     Нарушения уникальности обозначения моделей
    /// </summary>
    IReadOnlyList<IDataCacheEntry<IProductUniqueIdViolationData>> ProductUniqueIdViolations { get; }

    /// <summary>
    ///     Нарушения уникальности обозначения семейств
    /// </summary>
    IReadOnlyList<IDataCacheEntry<IFamilyUniqueIdViolationData>> FamilyUniqueIdViolations { get; }
}
