using System.Collections.Generic;
using System.Linq;
using Eldeza.Bim.Descriptions;
using Eldeza.DataCacheControllers.ProductDataCacheControllers;
using Eldeza.DescriptionRouters.DescriptionRouters;
using Eldeza.ModelsRepository.DataCache.Documentation;
using Prisarix.Common.Guard;

namespace Eldeza.Bim.CacheControllers;

/// <summary>
/// Kонтроллер данных комплекта документации для создания объектов <see cref="DocumentationSetData"/>.
/// </summary>
[ProductDataCacheController]
internal sealed class ConcurrentDocumentationSetDataCacheController :
    IConcurrentProductCacheController<IReadOnlyCollection<IDocumentationProjectInstanceDescription>,
        DocumentationSetData>
{
    /// <summary>
    /// Создать данные продукта.
    /// </summary>
    /// <param name="projectInstances">
    /// Описания продуктовых экземпляров документации проекта из комплекта документации.
    /// </param>
    /// <returns>
    /// Созданные данные продукта.
    /// </returns>
    /// <exception cref="System.ArgumentNullException">
    /// <para><paramref name="projectInstances"/> есть <see langword="null"/>.</para>
    /// </exception>
    public DocumentationSetData CreateData(IReadOnlyCollection<IDocumentationProjectInstanceDescription> projectInstances)
    {
        Guard.ThrowIf.Argument.IsNull(projectInstances, nameof(projectInstances));

        // Single() requires exactly one top-level documentation project instance in the set; an
        // empty collection or more than one throws InvalidOperationException. The model id of that
        // instance becomes the set's identity.
        return new DocumentationSetData(projectInstances.Single().DocumentationProjectPresence.Id.ModelId);
    }

    /// <summary>
    /// Сконфигурировать <see cref="IProductDescriptionRouter{TData}"/> для получения данных продукта.
    /// </summary>
    /// <param name="router">
    /// <see cref="IRepositoryDescriptionRouterWithNoneData"/>, из которого нужно получить данные продукта.
    /// </param>
    /// <returns>
    /// <see cref="IProductDescriptionRouter{TData}"/>, возвращающий данные продукта.
    /// </returns>
    /// <exception cref="System.ArgumentNullException">
    /// Аргумент <paramref name="router"/> == null.
    /// </exception>
    public IProductDescriptionRouter<IReadOnlyCollection<IDocumentationProjectInstanceDescription>> ConfigureRouter(
        IRepositoryDescriptionRouterWithNoneData router)
    {
        // Only top-level instances are selected, which is what lets CreateData expect a single
        // project instance.
        return router.ThrowIfArgumentIsNull(nameof(router))
            .ForProducts<IDocumentationSetDescription>()
            .With(selector => selector.SelectTopInstances<IDocumentationProjectInstanceDescription>())
            .SelectLightweight(data => data.Item1);
    }
}
