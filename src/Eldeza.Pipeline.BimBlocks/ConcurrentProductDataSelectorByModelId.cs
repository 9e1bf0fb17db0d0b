using Eldeza.Functional;
using Eldeza.ModelsRepository.DataProvider;

namespace Eldeza.Pipeline.BimBlocks;

/// <summary>
/// Блок выбора данных изделия
/// </summary>
/// <remarks>
/// Вместо:
/// {dataDependency} {fullIdProvider} ConcurrentOriginalDataProvider: GetId => GetData(x)
/// 
/// можно использовать:
/// {dataDependency} ConcurrentAdapterToSpecificData: GetData(GetId(x))
/// {fullIdProvider} ConcurrentOriginalId: Optional(x)
/// </remarks>
public sealed class ConcurrentProductDataSelectorByModelId<TData> :
    IConcurrentProductDataSelectorByModelId<TData>
{
    /// <summary>
    /// Создаёт экземпляр ConcurrentProductDataSelectorByModelId
    /// </summary>
    /// <param name="fullIdProvider">Зависимость от блока получения данных полного идентификатора изделия</param>
    /// <param name="originalDataDependency">Зависимость от блока, который предоставляет данные по полному идентификатору изделия</param>
    public ConcurrentProductDataSelectorByModelId(
        IDependency<IConcurrentCalculationBlock<RepositoryObjectId, TData>> originalDataDependency,
        IDependency<IConcurrentModelIdToRepositoryObjectIdProvider> fullIdProvider)
    {
        Guard.ThrowIf.Argument.IsNull(fullIdProvider, nameof(fullIdProvider));
        Guard.ThrowIf.Argument.IsNull(originalDataDependency, nameof(originalDataDependency));

        _originalDataDependency = originalDataDependency;
        _fullIdProvider = fullIdProvider;
    }

    public void InvalidateInput(
        IChangedInputsProvider changedInputsProvider,
        IDependenciesEvaluator evaluator,
        IOutputInvalidator<ModelId> invalidator)
    {
        Guard.ThrowIf.Argument.IsNull(invalidator, nameof(invalidator));
        Guard.ThrowIf.Argument.IsNull(changedInputsProvider, nameof(changedInputsProvider));

        // Changes come only from the data dependency; a change in the id mapping alone does not
        // invalidate this block.
        IReadOnlyCollection<RepositoryObjectId> fullIds = changedInputsProvider.GetChangedInputs(_originalDataDependency);
        foreach (RepositoryObjectId changedFullId in fullIds)
        {
            // Each changed repository id is reduced to its model id, so several changed ids with
            // one model invalidate the same output.
            invalidator.InvalidateOutput(changedFullId.ModelId);
        }
    }

    /// <inheritdoc/>
    public TData BuildData(
        ModelId input,
        Optional<TData> currentResult,
        IDependenciesEvaluator evaluator)
    {
        Guard.ThrowIf.Argument.IsNull(evaluator, nameof(evaluator));
        Guard.ThrowIf.Argument.IsNull(evaluator, nameof(evaluator));

        // The model id is first mapped to the full repository id, then the data is read for that
        // id; both reads go through the evaluator, so both become tracked dependencies.
        return evaluator.GetData(_originalDataDependency, evaluator.GetData(_fullIdProvider, input));
    }

    public void AskForPrefetch(ModelId input, IPrefetcher evaluator)
    {
        Guard.ThrowIf.Argument.IsNull(evaluator, nameof(evaluator));

        // Only the id lookup is prefetched, because the repository id needed for the data
        // dependency is not known until that lookup completes.
        evaluator.AskForPrefetch(_fullIdProvider, input);
    }

    /// <summary>
    /// Зависимость от блока, который предоставляет данные по идентификатору изделия
    /// </summary>
    private readonly IDependency<IConcurrentCalculationBlock<RepositoryObjectId, TData>> _originalDataDependency;

    /// <summary>
    /// Зависимость от блока получения данных полного идентификатора изделия
    /// </summary>
    private readonly IDependency<IConcurrentModelIdToRepositoryObjectIdProvider> _fullIdProvider;
}
