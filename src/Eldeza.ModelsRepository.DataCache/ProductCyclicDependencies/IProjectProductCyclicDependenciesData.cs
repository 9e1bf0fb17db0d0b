namespace Eldeza.ModelsRepository.DataCache.ProductCyclicDependencies;

/// <summary>
///     Данные о цикличных зависимостях изделий по экземплярам
/// </summary>
public interface IProjectProductCyclicDependenciesData : IDataWithInnerEntries
{
    /// <summary>
    ///     Id экземпляра изделия и множество всех IProductDeclaration с циклической зависимостью
    /// </summary>
    IReadOnlyList<IDataCacheEntry<IProductCyclicDependenciesData>> CyclicDependencies { get; }
}
