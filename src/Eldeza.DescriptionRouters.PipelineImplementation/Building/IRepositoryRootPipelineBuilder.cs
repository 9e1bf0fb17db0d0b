namespace Eldeza.DescriptionRouters.PipelineImplementation.Building;

using Eldeza.Container;
using Eldeza.DescriptionRouters.DescriptionRouters;

/// <summary>
/// Описатель корневого блока пайплайна, обрабатывает репозиторий
/// </summary>
internal interface IRepositoryRootPipelineBuilder : IRepositoryDescriptionRouterWithNoneData {
  /// <summary>
  /// Устанавливает приоритет выполнения всех регистраций
  /// </summary>
  /// <param name="priority"> Приоритет </param>
  void SetRegistrationsPriority(SubscriberPriority priority);

  /// <summary>
  /// Сформировать конвейер обработки событий по измененному репозиторию
  /// </summary>
  /// <param name="lifetime">Контроллер жизни конвейера</param>
  /// <returns>Конвейер</returns>
  IConcurrentRepositoryPipelineController BuildPipeline(IAsyncLifetime lifetime);
}
