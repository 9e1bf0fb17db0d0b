namespace Eldeza.ModelsRepository.DataCache.VentilationErrors;

/// <summary>
///     Данные о ошибках вентиляции изделия
/// </summary>
public interface IProjectVentilationErrorsData : IDataWithInnerEntries
{
    /// <summary>
    ///     Данные ошибок корня изделия
    /// </summary>
    IReadOnlyList<IDataCacheEntry<IProductVentilationConnectionBadRootData>> ProjectBadRoots { get; }

    /// <summary>
    ///     Данные ошибок системы изделия
    /// </summary>
    IReadOnlyList<IDataCacheEntry<IProductVentilationSystemBreaksData>> SystemBreaks { get; }
}
