using Eldeza.ModelsRepository.DataProvider;
using Eldeza.ModelsRepository.FamiliesAttaching;
using System.Collections.Generic;
using System.Threading;

namespace Eldeza.Pipeline.BimBlocks
{
  /// <summary>
  /// Запоминание изменений между сборками и сбор контекстов только по изменившимся экземплярам.
  /// </summary>
  public sealed partial class ConcurrentFamilyAttachingApplier
  {
    /// <summary>
    /// Records the changed product list, the products whose instances changed and, per attacher, the
    /// instances whose attaching data changed; true when anything changed.
    /// </summary>
    private bool RememberChanges(IChangedInputsProvider changedInputsProvider)
    {
      bool isChanged = false;

      if (changedInputsProvider.GetChangedInputs(_productsInRepo).Count != 0)
      {
        Volatile.Write(ref _isProductListChanged, 1);
        isChanged = true;
      }

      foreach (var productModelId in changedInputsProvider.GetChangedInputs(_instancesInsideProduct))
      {
        _productsWithChangedInstances.TryAdd(productModelId);
        isChanged = true;
      }

      for (int i = 0; i < _attachers.Count; i++)
      {
        var changedInstances = changedInputsProvider.GetChangedInputs(_attachers[i]);
        if (changedInstances.Count == 0)
          continue;

        var instances = _changedInstancesByAttacher[i];
        lock (instances)
          instances.AddRange(changedInstances);
        isChanged = true;
      }

      return isChanged;
    }

    /// <summary>
    /// Collects the contexts of the instances added to the scanned products (every attacher) and of
    /// the scanned instances whose attaching data changed (that attacher).
    /// </summary>
    private void CollectChangedContexts(
        IDependenciesEvaluator evaluator,
        List<IAttachableFamilyProcessingContext> attachingFamilyProcessingContexts)
    {
      if (Interlocked.Exchange(ref _isProductListChanged, 0) != 0)
        RescanProducts(evaluator);

      var addedInstances = new HashSet<ProductInstanceId>(RescanChangedProducts(evaluator));
      foreach (var instance in addedInstances)
      {
        foreach (var attacher in _attachers)
          AddIfNotApplied(evaluator.GetData(attacher, instance), attachingFamilyProcessingContexts);
      }

      for (int i = 0; i < _attachers.Count; i++)
      {
        var instances = _changedInstancesByAttacher[i];
        ProductInstanceId[] changedInstances;
        lock (instances)
        {
          changedInstances = instances.ToArray();
          instances.Clear();
        }

        foreach (var instance in changedInstances)
        {
          if (!addedInstances.Contains(instance) && IsInScannedProducts(instance))
            AddIfNotApplied(evaluator.GetData(_attachers[i], instance), attachingFamilyProcessingContexts);
        }
      }
    }

    private static void AddIfNotApplied(
        IAttachableFamilyProcessingContext processingInfo,
        List<IAttachableFamilyProcessingContext> attachingFamilyProcessingContexts)
    {
      if (!processingInfo.ChangesAlreadyApplied)
        attachingFamilyProcessingContexts.Add(processingInfo);
    }
  }
}
