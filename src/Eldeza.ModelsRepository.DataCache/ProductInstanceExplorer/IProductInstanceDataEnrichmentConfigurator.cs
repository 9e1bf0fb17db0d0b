namespace Eldeza.ModelsRepository.DataCache.ProductInstanceExplorer;

/// <summary>
///     Конфигурация получения фрагментов экземпляра изделия.
/// </summary>
public interface IProductInstanceDataEnrichmentConfigurator
{
    /// <summary>
    ///     Добавляет фрагмент к результату получения экземпляра изделия.
    /// </summary>
    /// <typeparam name="TFragment">Тип получаемого фрагмента.</typeparam>
    IProductInstanceDataEnrichmentConfigurator With<TFragment>() where TFragment : class;
}
