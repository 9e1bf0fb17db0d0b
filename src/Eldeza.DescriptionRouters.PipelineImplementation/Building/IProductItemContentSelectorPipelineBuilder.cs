namespace Eldeza.DescriptionRouters.PipelineImplementation.Building;

using System.Collections.Generic;

using Eldeza.ModelsRepository.DataProvider;
using Eldeza.Pipeline;
using Eldeza.Pipeline.Building;

/// <summary>
/// Генерирует коллекцию описаний объектов, с определенным именем
/// </summary>
/// <typeparam name="TData"> Тип описания объекта </typeparam>
internal interface IProductItemContentSelectorPipelineBuilder<TData> : DescriptionRouters.ContentSelectors.IProductItemContentSelector<TData> {
  /// <summary>
  /// Регистрирует "агрерирующий" блок, который собирает описания объектов из всех блоков,
  /// для которых произошла настройка
  /// </summary>
  /// <param name="blockStorage"> Хранилище для блоков </param>
  IRegistration<IConcurrentCalculationBlock<RepositoryObjectId, IReadOnlyCollection<TData>>, RepositoryObjectId, IReadOnlyCollection<TData>>
    GetAggregatedBlockRegistration(IDescriptionBlockStorage blockStorage);
}
