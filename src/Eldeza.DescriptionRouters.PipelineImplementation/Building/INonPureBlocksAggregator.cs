namespace Eldeza.DescriptionRouters.PipelineImplementation.Building;

using Eldeza.Pipeline;
using Eldeza.Pipeline.Building;

/// <summary>
/// Регистрирует "нечистые" блоки, которые нельзя вычислить во время сборки (запутится
/// алгоритм построения пайплайна)
/// </summary>
/// <typeparam name="TId"> Идентификатор для доступа к блоку </typeparam>
internal interface INonPureBlocksAggregator<TId> {
  /// <summary>
  /// Registers a block whose result must not be computed while the pipeline is being built; the
  /// block is reached by its TId.
  /// </summary>
  void AggregateNonPureBlock<TData>(IRegistration<IConcurrentCalculationBlock<TId, TData>, TId, TData> registration);
}
