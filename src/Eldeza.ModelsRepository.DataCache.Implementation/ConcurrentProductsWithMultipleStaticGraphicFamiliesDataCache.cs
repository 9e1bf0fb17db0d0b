using Eldeza.Core.Container.Attributes;
using Eldeza.Core.Container.LifetimeScopes;
using Eldeza.EventBroker;
using Eldeza.ModelsRepository.DataCache.Implementation;
using Prisarix.Common.Guard;

namespace Eldeza.ModelsRepository.DataCache.Implementation;

/// <summary>
/// Конкурентный кэш данных о продуктах с несколькими семействами статической графики.
/// </summary>
[InstancePerMatchingLifetimeScope(typeof(IProjectLifetimeTag))]
internal sealed class ConcurrentProductsWithMultipleStaticGraphicFamiliesDataCache : ConcurrentDataCache<IProductsWithMultipleStaticGraphicFamiliesData>
{
    /// <summary>
    /// Конструктор с внедрением зависимости.
    /// </summary>
    /// <param name="eventPublisher">Издатель событий обновления данных.</param>
    public ConcurrentProductsWithMultipleStaticGraphicFamiliesDataCache(IConcurrentEventPublisher eventPublisher)
        : base(eventPublisher)
    {
        // The base constructor has already run with the publisher when this check executes; no
        // override of the data comparison exists here.
        Guard.ThrowIf.Argument.IsNull(eventPublisher, nameof(eventPublisher));
    }
}
