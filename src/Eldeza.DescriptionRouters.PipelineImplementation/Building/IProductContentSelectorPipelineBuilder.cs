namespace Eldeza.DescriptionRouters.PipelineImplementation.Building;

using System.Collections.Generic;

using Eldeza.Functional;
using Eldeza.Pipeline;
using Eldeza.Pipeline.Building;

/// <summary>
/// Генерирует коллекцию описаний объектов, с определенным именем
/// </summary>
/// <typeparam name="TData"> Тип описания объекта </typeparam>
internal interface IProductContentSelectorPipelineBuilder<TData> : DescriptionRouters.ContentSelectors.IProductContentSelector<TData> {
  /// <summary>
  /// Регистрирует "агрерирующий" блок, который собирает описания объектов из всех блоков,
  /// для которых произошла настройка
  /// </summary>
  /// <param name="blockStorage"> Хранилище для блоков </param>
  IRegistration<IConcurrentCalculationBlock<None, IReadOnlyCollection<TData>>, None, IReadOnlyCollection<TData>>
    GetAggregatedBlockRegistration(IDescriptionBlockStorage blockStorage);
}
