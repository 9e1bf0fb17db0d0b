using Eldeza.Functional;
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.ModelsRepository.Families;
using Eldeza.ModelsRepository.FamiliesAttaching;
using Eldeza.ModelsRepository.PredefinedFamilies;
using Eldeza.ModelsRepository.PredefinedFamilies.FamiliesAttaching;
using Prisarix.Guard;
using System;

namespace Eldeza.Pipeline.BimBlocks
{
  /// <summary>
  /// Блок для присоединения информационной модели к семейству.
  /// </summary>
  /// <typeparam name="TDescriptionData">
  /// Тип информационной модели изделия.
  /// </typeparam>
  /// <typeparam name="TFamily">
  /// Тип фасада семейства
  /// </typeparam>
  public sealed class ConcurrentFamilyAttacher<TDescriptionData, TFamily> : IConcurrentFamilyAttacher<TDescriptionData, TFamily>
    where TFamily : class, ISingleFamilyFacade, IPredefinedFamilyFacade
  {
    /// <summary>
    /// Зависимость от вычислительного блока для получения входных данных.
    /// </summary>
    private readonly IDependencyWithUpdatedState<
        IConcurrentCalculationBlock<ProductInstanceId, Optional<TDescriptionData>>> _sourceDependency;

    /// <summary>
    /// Зависимость от провайдера присоединяемых семейств для типа изделия.
    /// </summary>
    private readonly IDependency<IConcurrentProductFamilyIdsProvider<TFamily>> _targetFamilyInProductProviderDependency;

    /// <summary>
    /// Зависимость от провайдера входящих в изделие экземпляров.
    /// </summary>
    private readonly IDependency<IConcurrentInstancesOfProductProvider> _instancesOfProductProviderDependency;

    /// <summary>
    /// Зависимость от провайдера типа изделия по его идентификатору.
    /// </summary>
    private readonly IDependency<IConcurrentProductOfInstanceProvider> _productOfInstanceProviderDependency;

    /// <summary>
    /// Делегат для присоединения информации о модели к семейству.
    /// </summary>
    private readonly Action<TDescriptionData, IAttachable<TFamily>> _attachingFunc;

    /// <summary>
    /// Фабрика для создания обработчиков присоединения семейств.
    /// </summary>
    private readonly IConcurrentSingleAttachingFamilyPendingChangesStorageFactory _attachingFamilyFactory;

    /// <summary>
    /// Создает экземпляр блока присоединения информационной модели к семейству.
    /// </summary>
    /// <param name="sourceDependency">
    /// Зависимость от вычислительного блока для получения входных данных.
    /// </param>
    /// <param name="targetFamilyInProductProviderDependency">
    /// Зависимость для получения присоединяемого к типу изделия семейства.
    /// </param>
    /// <param name="instancesOfProductProviderDependency">
    /// Зависимость от провайдера входящих в изделие экземпляров.
    /// </param>
    /// <param name="productOfInstanceProviderDependency">
    /// Зависимость для получения типа изделия по его экземпляру.
    /// </param>
    /// <param name="attachingFunc">
    /// Делегат для присоединения информации о модели к семейству.
    /// </param>
    /// <param name="attachingFamilyFactory">
    /// Фабрика для создания обработчиков присоединения семейств.
    /// </param>
    public ConcurrentFamilyAttacher(
        IDependencyWithUpdatedState<
            IConcurrentCalculationBlock<ProductInstanceId, Optional<TDescriptionData>>> sourceDependency,
        IDependency<IConcurrentProductFamilyIdsProvider<TFamily>> targetFamilyInProductProviderDependency,
        IDependency<IConcurrentInstancesOfProductProvider> instancesOfProductProviderDependency,
        IDependency<IConcurrentProductOfInstanceProvider> productOfInstanceProviderDependency,
        Action<TDescriptionData, IAttachable<TFamily>> attachingFunc,
        IConcurrentSingleAttachingFamilyPendingChangesStorageFactory attachingFamilyFactory)
    {
      Guard.ThrowIf.Argument.IsNull(productOfInstanceProviderDependency, nameof(productOfInstanceProviderDependency));
      Guard.ThrowIf.Argument.IsNull(instancesOfProductProviderDependency, nameof(instancesOfProductProviderDependency));
      Guard.ThrowIf.Argument.IsNull(targetFamilyInProductProviderDependency, nameof(targetFamilyInProductProviderDependency));
      Guard.ThrowIf.Argument.IsNull(attachingFamilyFactory, nameof(attachingFamilyFactory));
      Guard.ThrowIf.Argument.IsNull(attachingFunc, nameof(attachingFunc));
      Guard.ThrowIf.Argument.IsNull(sourceDependency, nameof(sourceDependency));
      _sourceDependency = sourceDependency;
      _targetFamilyInProductProviderDependency = targetFamilyInProductProviderDependency;
      _instancesOfProductProviderDependency = instancesOfProductProviderDependency;
      _productOfInstanceProviderDependency = productOfInstanceProviderDependency;
      _attachingFunc = attachingFunc;
      _attachingFamilyFactory = attachingFamilyFactory;
    }

    /// <inheritdoc/>
    public void InvalidateInput(
        IChangedInputsProvider changedInputsProvider,
        IDependenciesEvaluator evaluator,
        IOutputInvalidator<ProductInstanceId> invalidator)
    {
      Guard.ThrowIf.Argument.IsNull(evaluator, nameof(evaluator));
      Guard.ThrowIf.Argument.IsNull(invalidator, nameof(invalidator));
      Guard.ThrowIf.Argument.IsNull(changedInputsProvider, nameof(changedInputsProvider));

      // Any instance whose source data changed is re-evaluated; a failed evaluation also
      // invalidates it, so the instance falls back to the detach context built in BuildData.
      foreach (var instance in changedInputsProvider.GetChangedInputs(_sourceDependency))
      {
        try
        {
          // Only the success flag matters here; the data itself is read again in BuildData.
          var (_, success) = evaluator.GetData(_sourceDependency, instance);
          if (success)
          {
            invalidator.InvalidateOutput(instance);
          }
        }
        catch (Exception)
        {
          invalidator.InvalidateOutput(instance);
        }
      }

      // A product whose type-level family set became empty lets its instances carry their own
      // families again, and one that gained a family must detach them, so every instance of a
      // product whose set changed is invalidated.
      foreach (var productId in changedInputsProvider.GetChangedInputs(_targetFamilyInProductProviderDependency))
      {
        var hashSet = evaluator.GetData(_instancesOfProductProviderDependency, productId);
        invalidator.InvalidateOutputs(hashSet);
      }
    }

    /// <inheritdoc/>
    public IAttachableFamilyProcessingContext BuildData(
        ProductInstanceId input,
        Optional<IAttachableFamilyProcessingContext> currentResult,
        IDependenciesEvaluator evaluator)
    {
      Guard.ThrowIf.Argument.IsNull(evaluator, nameof(evaluator));

      try
      {
        // A type-level family takes precedence: when the product type already owns a family of
        // TFamily, the instance is always detached, whatever its own description data holds.
        var productId = evaluator.GetData(_productOfInstanceProviderDependency, input.DataObjectId);

        if (productId.HasValue && evaluator.GetData(_targetFamilyInProductProviderDependency, productId.Value.ModelId).Count > 0)
        {
          return _attachingFamilyFactory.CreateDetachFamilyProcessing<TFamily>(input);
        }

        // Reached only when the product is unknown or its type has no such family.
        var data = evaluator.GetData(_sourceDependency, input);

        // Data present means attach and fill the family through the delegate; no data means
        // detach.
        if (data.Item1.TryGetValue(out var descriptionData))
        {
          var result = _attachingFamilyFactory.CreateAttachFamilyProcessing<TFamily>(input);
          // The delegate writes into the pending context only; nothing reaches the repository
          // until the applier runs the transaction.
          _attachingFunc.Invoke(descriptionData, result.Attachable);
          return result;
        }
        else
        {
          return _attachingFamilyFactory.CreateDetachFamilyProcessing<TFamily>(input);
        }
      }
      catch (DependencyEvaluationFailedException)
      {
        return _attachingFamilyFactory.CreateDetachFamilyProcessing<TFamily>(input);
      }
    }

    /// <inheritdoc/>
    public void AskForPrefetch(ProductInstanceId input, IPrefetcher evaluator)
    {
      Guard.ThrowIf.Argument.IsNull(evaluator, nameof(evaluator));

      // Prefetch matches the two lookups BuildData always makes; the family-ids lookup is skipped
      // because it depends on the product id found at run time.
      evaluator.AskForPrefetch(_sourceDependency, input);
      evaluator.AskForPrefetch(_productOfInstanceProviderDependency, input.DataObjectId);
    }
  }
}
