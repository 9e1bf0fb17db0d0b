using Eldeza.Bim.Descriptions;
using Eldeza.DataCacheControllers;
using Eldeza.DataCacheControllers.ProductInstanceDataCacheControllers;
using Eldeza.DescriptionRouters.DescriptionRouters;
using Eldeza.ModelsRepository.BasicData;
using Eldeza.ModelsRepository.PredefinedFamilies;
using Prisarix.Common.Guard;

namespace Eldeza.Bim.CacheControllers;

/// <summary>
/// Контроллер данных продуктовых экземпляров для создания объектов <see cref="CenteredTraceAxis"/>.
/// </summary>
[ProductInstanceDataCacheController]
internal sealed class ConcurrentCenteredTraceAxisDataCacheController :
    IConcurrentProductInstanceCacheController<InstanceForCenteredTraceAxis, CenteredTraceAxis>
{
    private readonly IConcurrentConnectionPointInstanceProviderByDescriptionData _connectionPointsProvider;

    /// <summary>
    /// Конструктор.
    /// </summary>
    /// <param name="connectionPointsProvider">Провайдер точек присоединения, созданных по описанию.</param>
    public ConcurrentCenteredTraceAxisDataCacheController(
        IConcurrentConnectionPointInstanceProviderByDescriptionData connectionPointsProvider)
    {
        _connectionPointsProvider = connectionPointsProvider
            .ThrowIfArgumentIsNull(nameof(connectionPointsProvider));
    }

    /// <summary>
    /// Создать данные продуктового экземпляра.
    /// </summary>
    /// <param name="data">Данные, необходимые для создания данных продуктового экземпляра.</param>
    /// <returns>
    /// Созданные данные продуктового экземпляра.
    /// </returns>
    public CenteredTraceAxis CreateData(InstanceForCenteredTraceAxis data)
    {
        // When the provider cannot find both axis connection points, the shared Empty axis is
        // returned instead of a partial one.
        if (!_connectionPointsProvider.TryGetAxisConnectionPoints(data, out var point1, out var point2))
            return CenteredTraceAxis.Empty;

        // The axis always holds exactly two points, in the order the provider returned them.
        return new CenteredTraceAxis(new[]{ point1, point2 });
    }

    /// <summary>
    /// Сконфигурировать <see cref="IInstanceDescriptionRouter{TData}"/> для получения данных продуктовых экземпляров.
    /// </summary>
    /// <param name="router">
    /// <see cref="IRepositoryDescriptionRouterWithNoneData"/>, из которого нужно получить данные продуктовых 
    /// экземпляров.
    /// </param>
    /// <returns>
    /// <see cref="IInstanceDescriptionRouter{TData}"/>, возвращающий данные продуктовых экземпляров.
    /// </returns>
    /// <exception cref="System.ArgumentNullException">
    /// Аргумент <paramref name="router"/> == null.
    /// </exception>
    public IInstanceDescriptionRouter<InstanceForCenteredTraceAxis> ConfigureRouter(
        IRepositoryDescriptionRouterWithNoneData router)
    {
        // Only instances with an empty context id and a linear axis pass the filter, so instances
        // inside a context and curved axes never get a centred axis.
        return router.ThrowIfArgumentIsNull(nameof(router))
            .ForProducts<IAnyProductDescription>()
                .ForInstances<IInstanceDescriptionWithAxis>()
                    .WhereLightweight(data => data.Item2.Id.ContextId.IsEmpty() && data.Item2.Axis.IsLinear())
                .With(selector => selector.SelectInstances<IGlobalInstanceWithConnectionDescription>())
            .SelectLightweight(data => new InstanceForCenteredTraceAxis(data.Item2.Item2, data.Item1));
    }
}
