using Eldeza.ModelsRepository.DataProvider;

namespace Eldeza.ModelsRepository.DataCache.ProductInstanceExplorer;

/// <summary>
///     Провайдер обозревателя экземпляра изделия.
/// </summary>
public interface IConcurrentProductInstanceExplorerProvider
{
    /// <summary>
    ///     Получает обозреватель для указанного экземпляра изделия.
    /// </summary>
    /// <param name="productInstanceId">Id кеша на данные экземпляра изделия.</param>
    /// <returns> Обозреватель экземпляра изделия. </returns>
    IProductInstanceExplorer ForInstance(ProductInstanceId productInstanceId);
}
