/*
 * Lists, for a model, the product instances nested directly in it by flattening the groups that
 * another block gives for that model. BuildData reads that block through the evaluator,
 * InvalidateInput marks a model stale whenever that block's output for it changed, and
 * AskForPrefetch requests the same key ahead of BuildData.
 */
using Eldeza.Functional;
using Eldeza.ModelsRepository.DataProvider;

namespace Eldeza.Pipeline.BimBlocks;

/// <summary>
/// BIM-блок экземпляров верхнего уровня изделия: вложенные экземпляры изделия, без экземпляров внутри них.
/// </summary>
public sealed class ConcurrentTopInstancesInsideProductProvider : IConcurrentTopInstancesInsideProductProvider
{
    private readonly IDependency<IConcurrentNestedInstancesOfProductProvider> _nestedInstancesOfProductDependency;

    /// <summary>
    /// Создаёт экземпляр ConcurrentTopInstancesInsideProductProvider
    /// </summary>
    /// <param name="nestedInstancesOfProductDependency">Зависимость от BIM-блока вложенных экземпляров изделий</param>
    public ConcurrentTopInstancesInsideProductProvider(IDependency<IConcurrentNestedInstancesOfProductProvider> nestedInstancesOfProductDependency)
    {
        Guard.ThrowIf.Argument.IsNull(nestedInstancesOfProductDependency, nameof(nestedInstancesOfProductDependency));

        _nestedInstancesOfProductDependency = nestedInstancesOfProductDependency;
    }

    public void InvalidateInput(
        IChangedInputsProvider changedInputsProvider,
        IDependenciesEvaluator evaluator,
        IOutputInvalidator<ModelId> invalidator)
    {
        Guard.ThrowIf.Argument.IsNull(invalidator, nameof(invalidator));
        Guard.ThrowIf.Argument.IsNull(changedInputsProvider, nameof(changedInputsProvider));

        // The same model id keys both blocks, so each changed input is invalidated as it is, and
        // the evaluator is not consulted here.
        foreach (var model in changedInputsProvider.GetChangedInputs(_nestedInstancesOfProductDependency))
        {
            invalidator.InvalidateOutput(model);
        }
    }

    public IReadOnlyCollection<ProductInstanceId> BuildData(
        ModelId input,
        Optional<IReadOnlyCollection<ProductInstanceId>> currentResult,
        IDependenciesEvaluator evaluator)
    {
        Guard.ThrowIf.Argument.IsNull(evaluator, nameof(evaluator));

        var instances = new List<ProductInstanceId>();
        // Only the second part of each pair is used, and a model with no groups yields an empty
        // list. currentResult is ignored, so the list is rebuilt from scratch on every call.
        foreach (var (_, nestedInstances) in evaluator.GetData(_nestedInstancesOfProductDependency, input))
        {
            foreach (var nestedInstance in nestedInstances)
            {
                // Entries are appended in enumeration order and are not deduplicated.
                instances.Add(new ProductInstanceId(nestedInstance));
            }
        }

        return instances;
    }

    public void AskForPrefetch(ModelId input, IPrefetcher prefetcher)
    {
        Guard.ThrowIf.Argument.IsNull(prefetcher, nameof(prefetcher));

        prefetcher.AskForPrefetch(_nestedInstancesOfProductDependency, input);
    }
}
