/*
 * Keeps the repository's family attachments in step with what the attacher blocks compute, writing
 * every pending attach or detach in one transaction per build. The first build, and any build
 * after a failure, scans every product and every instance inside it; later builds work only from
 * changes that InvalidateInput records through RememberChanges. _scannedInstancesByProduct holds,
 * for each product, the instance collection seen at the last scan, and the rescan helpers diff it
 * against fresh data to find added instances. The change sets are filled during invalidation and
 * emptied by ForgetChanges before a full scan, so a full scan never acts on stale changes.
 */
using Eldeza.CollectionsObjectPools;
using Eldeza.Functional;
using Eldeza.ModelsRepository;
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.ModelsRepository.DataProvider.TransactionDescriptions;
using Eldeza.ModelsRepository.FamiliesAttaching;
using Eldeza.Pipeline.BasicBlocks;
using Prisarix.Collections;
using Prisarix.Collections.WriteProtected.Constant.List;
using Prisarix.Extensions;
using Prisarix.Guard;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;

namespace Eldeza.Pipeline.BimBlocks
{
  /// <summary>
  /// Вычислительный блок подготовки эффективного присоединения и отсоединения семейства.
  /// </summary>
  public sealed partial class ConcurrentFamilyAttachingApplier : IConcurrentFamilyAttachingApplier
  {
    /// <summary>
    /// Список зависимостей от обработчиков присоединения семейств.
    /// </summary>
    private readonly ConstantList<IDependency<IConcurrentFamilyAttacher>> _attachers;

    /// <summary>
    /// Зависимость от провайдера изделий в хранилище.
    /// </summary>
    private readonly IDependency<IConcurrentProductsInRepositoryProvider> _productsInRepo;

    /// <summary>
    /// Зависимость от провайдера входящих в изделие экземпляров.
    /// </summary>
    private readonly IDependency<IConcurrentInstancesInsideProductProvider> _instancesInsideProduct;

    /// <summary>
    /// Репозиторий моделей.
    /// </summary>
    private readonly IConcurrentRepository _repository;

    /// <summary>
    /// Products whose instance set must be rescanned; a concurrent set because it is written and
    /// drained from different calls.
    /// </summary>
    private readonly ConcurrentHashSet<ModelId> _productsWithChangedInstances = new();
    /// <summary>
    /// One list of changed instances per attacher, in the same order as _attachers.
    /// </summary>
    private readonly List<ProductInstanceId>[] _changedInstancesByAttacher;
    /// <summary>
    /// Snapshot of each product's instance collection from the last scan, kept by reference so that
    /// an unchanged collection can be detected cheaply.
    /// </summary>
    private readonly Dictionary<ModelId, IReadOnlyCollection<ProductInstanceId>> _scannedInstancesByProduct = new();

    /// <summary>
    /// Признак изменения списка изделий в хранилище.
    /// </summary>
    private int _isProductListChanged;

    /// <summary>
    /// Признак необходимости сканирования хранилища.
    /// </summary>
    private bool _isFullScanRequired = true;

    /// <summary>
    /// Создает экземпляр вычислительного блока присоединения семейства.
    /// </summary>
    /// <param name="attachers">Обработчики присоединения семейства.</param>
    /// <param name="productsInRepo">
    /// Зависимость для получения списка идентификаторов из хранилища.
    /// </param>
    /// <param name="instancesInsideProduct">
    /// Зависимость для получения списка экземпляров типа изделия.
    /// </param>
    /// <param name="repository">
    /// Репозиторий моделей.
    /// </param>
    public ConcurrentFamilyAttachingApplier(
        ConstantList<IDependency<IConcurrentFamilyAttacher>> attachers,
        IDependency<IConcurrentProductsInRepositoryProvider> productsInRepo,
        IDependency<IConcurrentInstancesInsideProductProvider> instancesInsideProduct,
        IConcurrentRepository repository)
    {
      // The attacher list is a struct, so it is checked for being initialized rather than for
      // null.
      Guard.ThrowIf.Argument.IsStructNotInitialized(attachers.IsValid, nameof(attachers));
      Guard.ThrowIf.Argument.IsNull(repository, nameof(repository));
      Guard.ThrowIf.Argument.IsNull(instancesInsideProduct, nameof(instancesInsideProduct));
      Guard.ThrowIf.Argument.IsNull(productsInRepo, nameof(productsInRepo));
      _attachers = attachers;
      _productsInRepo = productsInRepo;
      _instancesInsideProduct = instancesInsideProduct;
      _repository = repository;
      // Each attacher index gets its own list, so index i here always matches _attachers[i].
      _changedInstancesByAttacher = new List<ProductInstanceId>[attachers.Count];
      for (int i = 0; i < attachers.Count; i++)
        _changedInstancesByAttacher[i] = new();
    }

    /// <inheritdoc/>
    public void InvalidateInput(
        IChangedInputsProvider changedInputsProvider,
        IDependenciesEvaluator evaluator,
        IOutputInvalidator<None> invalidator)
    {
      Guard.ThrowIf.Argument.IsNull(invalidator, nameof(invalidator));
      Guard.ThrowIf.Argument.IsNull(changedInputsProvider, nameof(changedInputsProvider));

      // One output (default None) stands for the whole block, so any remembered change invalidates
      // the single result.
      if (RememberChanges(changedInputsProvider))
        invalidator.InvalidateOutput(default);
    }

    /// <inheritdoc/>
    public None BuildData(None input, Optional<None> currentResult, IDependenciesEvaluator evaluator)
    {
      Guard.ThrowIf.Argument.IsNull(evaluator, nameof(evaluator));

      // The context list is rented from a pool and lives only for this call.
      using var _ = ListPool<IAttachableFamilyProcessingContext>.Instance.GetHandler(out var attachingFamilyProcessingContexts);

      // The flag is set to true before any work, so an exception thrown during collection or the
      // transaction forces a full scan next time.
      bool isFullScanRequired = _isFullScanRequired;
      _isFullScanRequired = true;

      if (isFullScanRequired)
      {
        // Recorded changes are dropped first because the full scan below covers them.
        ForgetChanges();
        CollectAllContexts(evaluator, attachingFamilyProcessingContexts);
      }
      else
        CollectChangedContexts(evaluator, attachingFamilyProcessingContexts);

      if (attachingFamilyProcessingContexts.Count == 0)
      {
        // Nothing to apply counts as success, so the next build can go incremental.
        _isFullScanRequired = false;
        return new();
      }

      // All contexts go into one transaction; if it fails, none of them are treated as applied and
      // the next build rescans everything.
      _isFullScanRequired =
        !_repository.TryExecuteTransaction(
          (access) =>
          {
            foreach (var context in attachingFamilyProcessingContexts)
              context.ApplyChanges(access);
          },
          TransactionDescription.AddingFamily);

      return new();
    }

    /// <inheritdoc/>
    public void AskForPrefetch(None input, IPrefetcher evaluator)
    {
      Guard.ThrowIf.Argument.IsNull(evaluator, nameof(evaluator));

      // Only the product list is prefetched; per-product and per-attacher data is requested during
      // the build itself.
      evaluator.AskForPrefetch(_productsInRepo, None.Value);
    }

    private void ForgetChanges()
    {
      // Volatile.Write makes the reset visible to threads that set the flag during invalidation.
      Volatile.Write(ref _isProductListChanged, 0);
      _productsWithChangedInstances.Clear();

      foreach (var instances in _changedInstancesByAttacher)
      {
        // The lock keeps the clear from interleaving with any other code that locks the same list.
        lock (instances)
          instances.Clear();
      }
    }

    private void CollectAllContexts(
        IDependenciesEvaluator evaluator,
        List<IAttachableFamilyProcessingContext> attachingFamilyProcessingContexts)
    {
      // The snapshot is rebuilt from scratch, so products that left the repository disappear from
      // it.
      _scannedInstancesByProduct.Clear();

      foreach (var productId in evaluator.GetData(_productsInRepo, None.Value))
      {
        var instances = evaluator.GetData(_instancesInsideProduct, productId);
        _scannedInstancesByProduct[productId] = instances;

        foreach (var instance in instances)
        {
          foreach (var attacher in _attachers)
          {
            // Every instance is asked of every attacher: 2 products with 3 instances each and 2
            // attachers give 12 evaluations.
            var processingInfo = evaluator.GetData(attacher, instance);

            // Contexts whose changes are already in the repository are skipped, so an unchanged
            // model yields an empty list.
            if (!processingInfo.ChangesAlreadyApplied)
              attachingFamilyProcessingContexts.Add(processingInfo);
          }
        }
      }
    }

    private void RescanProducts(IDependenciesEvaluator evaluator)
    {
      var products = evaluator.GetData(_productsInRepo, None.Value);
      var currentProducts = new HashSet<ModelId>(products);

      // ToList copies the keys first because the dictionary is modified inside the loop.
      foreach (var productModelId in _scannedInstancesByProduct.Keys.Where(product => !currentProducts.Contains(product)).ToList())
        _scannedInstancesByProduct.Remove(productModelId);

      foreach (var productModelId in products)
      {
        // A new product starts with an empty snapshot and is marked changed, so the next diff
        // treats all its instances as added.
        if (_scannedInstancesByProduct.TryAdd(productModelId, Array.Empty<ProductInstanceId>()))
        {
          _productsWithChangedInstances.TryAdd(productModelId);
        }
      }
    }

    private List<ProductInstanceId> RescanChangedProducts(IDependenciesEvaluator evaluator)
    {
      var instancesToScan = new List<ProductInstanceId>();

      // Each product is removed as it is processed; only products still present in the snapshot
      // are diffed.
      foreach (var productModelId in _productsWithChangedInstances)
      {
        _productsWithChangedInstances.TryRemove(productModelId);
        if (_scannedInstancesByProduct.TryGetValue(productModelId, out var existedInstances))
        {
          var newInstances = evaluator.GetData(_instancesInsideProduct, productModelId);

          // Если существующее состояние не является тем же объектом, что и загруженное,
          // происходит обработка множества изменений.
          if (!ReferenceEquals(existedInstances, newInstances))
          {
            // When the versioned collection can report its own changes, only its Added items are
            // taken; removed instances are not collected.
            if (VersionedComposition.TryGetChangesSince(existedInstances, newInstances, out var changes))
            {
              instancesToScan.AddRange(changes.Added);
            }
            else
            {
              // Fallback linear diff: old {a, b} and new {a, b, c} give c.
              foreach (var newInstanceId in newInstances)
              {
                if (!existedInstances.Contains(newInstanceId))
                  instancesToScan.Add(newInstanceId);
              }
            }

            // The snapshot moves to the new collection so the next diff starts from it.
            _scannedInstancesByProduct[productModelId] = newInstances;
          }
        }
      }

      return instancesToScan;
    }

    /// <summary>
    /// An instance counts as scanned only if the product of its TopObjectId has a snapshot that
    /// contains it.
    /// </summary>
    private bool IsInScannedProducts(ProductInstanceId instance)
      => _scannedInstancesByProduct.TryGetValue(instance.TopObjectId.ModelId, out var instances) && instances.Contains(instance);
  }
}
