namespace Eldeza.DescriptionRouters.PipelineImplementation.Building;


using Eldeza.DescriptionRouters.DescriptionRouters;

/// <summary>
/// Контейнер, предоставляющий возможность добавлять и доставать уже сконструированные
/// экземпляры поставщиков обработчиков сообщениями <see cref="IConcurrentRouterProvider{TDescriptionRouter}"/>
/// </summary>
public interface IConcurrentRouterProviderPreparedDataCache {
  /// <summary>
  /// Создает поставщика обработчиков сообщениями <typeparamref name="TRouterProvider"/>, если поставщик
  /// отсутствует, используя переданный данные из кэша
  /// </summary>
  /// <typeparam name="TDescriptionRouter"> Обработчик сообщений </typeparam>
  /// <param name="router"> Исходный обработчик сообщений, переданный на вход блока </param>
  /// <returns> Поставщик обработчиков сообщениями <typeparamref name="TRouterProvider"/> </returns>
  TDescriptionRouter GetOrAdd<TRouterProvider, TDescriptionRouter>(IRepositoryDescriptionRouterWithNoneData router)
    where TRouterProvider : IRouterProvider<TDescriptionRouter>;
}
