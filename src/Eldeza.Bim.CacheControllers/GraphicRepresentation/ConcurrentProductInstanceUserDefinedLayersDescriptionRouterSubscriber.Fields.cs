using Eldeza.ModelsRepository.DataCache;

namespace Eldeza.Bim.CacheControllers.GraphicRepresentation;

internal sealed partial class ConcurrentProductInstanceUserDefinedLayersDescriptionRouterSubscriber
{
    /// <summary>
    /// Контроллер кэша пользовательских слоёв экземпляров изделий, который заполняет подписка.
    /// </summary>
    private readonly IConcurrentProductInstanceUserDefinedLayersDataCacheController _cacheController;
}
