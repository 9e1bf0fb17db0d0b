using Eldeza.Bim.Descriptions;
using Eldeza.DataCacheControllers;
using Eldeza.DataCacheControllers.ProductInstanceDataCacheControllers;
using Eldeza.DescriptionRouters.DescriptionRouters;
using Eldeza.ModelsRepository.DataCache;
using Prisarix.Common.Guard;

namespace Eldeza.Bim.CacheControllers;

/// <summary>
/// Контроллер данных продуктовых экземпляров для создания объектов <see cref="IBoundProductInstanceData"/>.
/// </summary>
[ProductInstanceDataCacheController]
internal sealed class ConcurrentBoundProductInstanceDataCacheController :
    IConcurrentProductInstanceCacheController<IInstanceDescriptionWithGlobalTransformation, IBoundProductInstanceData>
{
    /// <summary>
    /// Visibility data comes from a separate cache so that it is built once per instance and
    /// shared, not recomputed here.
    /// </summary>
    private readonly IConcurrentCacheAccess<IProductInstanceVisibilityData> _productInstanceVisibilityDataCacheAccess;

    /// <summary>
    /// Конструктор.
    /// </summary>
    /// <param name="productInstanceVisibilityDataCacheAccess">Кэш данных видимости продуктовых экземпляров.</param>
    public ConcurrentBoundProductInstanceDataCacheController(
        IConcurrentCacheAccess<IProductInstanceVisibilityData> productInstanceVisibilityDataCacheAccess)
    {
        _productInstanceVisibilityDataCacheAccess = productInstanceVisibilityDataCacheAccess
            .ThrowIfArgumentIsNull(nameof(productInstanceVisibilityDataCacheAccess));
    }

    /// <summary>
    /// Создать данные продуктового экземпляра.
    /// </summary>
    /// <param name="data">Данные, необходимые для создания данных продуктового экземпляра.</param>
    /// <returns>
    /// Созданные данные продуктового экземпляра.
    /// </returns>
    /// <exception cref="System.ArgumentNullException">
    /// <para><paramref name="data"/> есть <see langword="null"/>.</para>
    /// </exception>
    public IBoundProductInstanceData CreateData(IInstanceDescriptionWithGlobalTransformation data)
    {
        Guard.ThrowIf.Argument.IsNull(data, nameof(data));

        // The visibility entry is looked up by the untyped instance id, so every instance shares
        // one visibility cache keyed the same way as other instance caches; the transformation is
        // taken from the description as it is now.
        return new BoundProductInstanceData(data.GlobalTransformation.Transformation,
            _productInstanceVisibilityDataCacheAccess.GetOrAddDataCacheEntry(data.Id.AsUntyped()));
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
    public IInstanceDescriptionRouter<IInstanceDescriptionWithGlobalTransformation> ConfigureRouter(
        IRepositoryDescriptionRouterWithNoneData router)
    {
        // Every product type and every instance carrying a global transformation is routed here;
        // only the instance description (Item2) is passed on.
        return router.ThrowIfArgumentIsNull(nameof(router))
            .ForProducts<IAnyProductDescription>()
                .ForInstances<IInstanceDescriptionWithGlobalTransformation>()
            .SelectLightweight(data => data.Item2);
    }
}
