/*
 * Computes, for a product instance, the instances found inside it, and works out which of those
 * results must be recomputed when inputs change. BuildData passes the product, nested-instance and
 * prototype-count dependencies to the inner-instances provider. InvalidateInput reads changed
 * inputs from three dependencies. Changed product-of-instance entries are grouped by model.
 * Changed nested-instance models are widened to every model that encloses them and mapped to their
 * instances. Changed prototype counts are handled last.
 */
using Eldeza.Functional;
using Eldeza.ModelsRepository.DataProvider;
using Prisarix.Collections.Enumerators;
using Prisarix.Collections.WriteProtected;
using Prisarix.Collections.WriteProtected.Constant.List;
using Prisarix.Extensions;

namespace Eldeza.Pipeline.BimBlocks;

public sealed class ConcurrentInstancesInsideInstanceProvider :
  IConcurrentInstancesInsideInstanceProvider
{
  /// <summary>
  /// The product dependency is keyed by an instance's DataObjectId, the top-instances dependency by
  /// ModelId and the prototype-count dependency by a full ProductInstanceId, as the lookups below
  /// show.
  /// </summary>
  private readonly IDependency<IConcurrentProductOfInstanceProvider> _productOfInstanceDependency;
  private readonly IDependency<IConcurrentNestedInstancesOfProductProvider> _nestedInstancesOfProductDependency;
  private readonly IDependency<IConcurrentTopInstancesOfProductProvider> _topInstancesOfProductDependency;
  private readonly IDependency<IConcurrentPrototypeCountProvider> _prototypeCountDependency;
  private readonly IInnerInstancesProvider _innerInstancesProvider;
  private readonly IInstancesAffectedByModelsProvider _instancesAffectedByModelsProvider;

  public ConcurrentInstancesInsideInstanceProvider(
    IDependency<IConcurrentProductOfInstanceProvider> productOfInstanceDependency,
    IDependency<IConcurrentNestedInstancesOfProductProvider> nestedInstancesOfProductDependency,
    IDependency<IConcurrentTopInstancesOfProductProvider> topInstancesOfProductDependency,
    IDependency<IConcurrentPrototypeCountProvider> prototypeCountDependency,
    IInnerInstancesProvider innerInstancesProvider,
    IInstancesAffectedByModelsProvider instancesAffectedByModelsProvider)
  {
    // Every dependency and provider is required, so a null one fails here rather than later during
    // evaluation.
    Guard.ThrowIf.Argument.IsNull(instancesAffectedByModelsProvider);
    Guard.ThrowIf.Argument.IsNull(innerInstancesProvider);
    Guard.ThrowIf.Argument.IsNull(prototypeCountDependency);
    Guard.ThrowIf.Argument.IsNull(nestedInstancesOfProductDependency);
    Guard.ThrowIf.Argument.IsNull(topInstancesOfProductDependency);
    Guard.ThrowIf.Argument.IsNull(productOfInstanceDependency);
    _productOfInstanceDependency = productOfInstanceDependency;
    _nestedInstancesOfProductDependency = nestedInstancesOfProductDependency;
    _topInstancesOfProductDependency = topInstancesOfProductDependency;
    _prototypeCountDependency = prototypeCountDependency;
    _innerInstancesProvider = innerInstancesProvider;
    _instancesAffectedByModelsProvider = instancesAffectedByModelsProvider;
  }

  public void InvalidateInput(
    IChangedInputsProvider changedInputsProvider,
    IDependenciesEvaluator evaluator,
    IOutputInvalidator<ProductInstanceId> invalidator)
  {
    Guard.ThrowIf.Argument.IsNull(invalidator);
    Guard.ThrowIf.Argument.IsNull(evaluator);
    Guard.ThrowIf.Argument.IsNull(changedInputsProvider);
    // Both collections are gathered before anything is invalidated, because
    // InvalidateAffectedInstances looks up the grouped changed instances while walking the
    // affected ones.
    var addedInstances = GetAddedInstancesWithOwnerProducts(changedInputsProvider);
    var instancesOfChangedModels = GetAffectedInstancesOfChangedModels(changedInputsProvider, evaluator);
    InvalidateAffectedInstances(instancesOfChangedModels, addedInstances, evaluator, invalidator);
    // This pass does not use the collections above, so one instance can be invalidated by both
    // passes.
    InvalidateChangedPrototypeInstances(changedInputsProvider, evaluator, invalidator);
  }

  private void InvalidateAffectedInstances(
    HashSet<ProductInstanceId> instancesOfChangedModels,
    Dictionary<ModelId, List<ProductInstanceId>> addedInstancesByOwnerProduct,
    IDependenciesEvaluator evaluator,
    IOutputInvalidator<ProductInstanceId> invalidator)
  {
    // Records owner models whose grouped instances were already processed under some top context,
    // so the fallback pass skips them.
    var processedModelsWithTopContext = new HashSet<ModelId>();

    foreach (var nestedInstanceId in instancesOfChangedModels)
    {
      invalidator.InvalidateOutput(nestedInstanceId);
      var product = evaluator.GetData(_productOfInstanceDependency, nestedInstanceId.DataObjectId);
      // For example, if affected instance X has product model M and the map holds M -> [a, b], the
      // inner instances of a and b are invalidated both plain and with X's context on top. If
      // several affected instances share M, the group is processed once for each of them, each
      // time with its own context.
      if (product.HasValue && addedInstancesByOwnerProduct.TryGetValue(product.Value.ModelId, out var instanceIds))
      {
        processedModelsWithTopContext.Add(product.Value.ModelId);
        InvalidateInnerInstances(nestedInstanceId.ToContextId(), instanceIds, evaluator, invalidator);
      }
    }
    // Groups whose model matched no affected instance are still processed, with the empty context,
    // so only their plain bottom ids are invalidated.
    InvalidateInnerInstancesWithoutTopContextIds(addedInstancesByOwnerProduct, processedModelsWithTopContext, evaluator, invalidator);
  }

  private void InvalidateInnerInstancesWithoutTopContextIds(
    Dictionary<ModelId, List<ProductInstanceId>> addedInstancesByOwnerProduct,
    HashSet<ModelId> processedModelsWithTopContext,
    IDependenciesEvaluator evaluator,
    IOutputInvalidator<ProductInstanceId> invalidator)
  {
    foreach (var (_, nestedInstancesWithoutTopContext) in addedInstancesByOwnerProduct
                                                            .Where(x => !processedModelsWithTopContext.Contains(x.Key)))
      InvalidateInnerInstances(InstanceContextId.EmptyContextId, nestedInstancesWithoutTopContext, evaluator, invalidator);
  }

  /// <summary>
  /// Recomputes the whole result from the input on each call through the inner-instances provider.
  /// </summary>
  public IReadOnlyCollection<ProductInstanceId> BuildData(
    ProductInstanceId input,
    Optional<IReadOnlyCollection<ProductInstanceId>> currentResult,
    IDependenciesEvaluator evaluator)
  {
    Guard.ThrowIf.Argument.IsNull(evaluator);
    return _innerInstancesProvider.GetInstancesInInstance(
      input,
      evaluator,
      _productOfInstanceDependency,
      _nestedInstancesOfProductDependency,
      _prototypeCountDependency);
  }

  /// <summary>
  /// Requests the two lookups keyed directly by the input: its product, by DataObjectId, and its
  /// prototype count.
  /// </summary>
  public void AskForPrefetch(ProductInstanceId input, IPrefetcher evaluator)
  {
    Guard.ThrowIf.Argument.IsNull(evaluator);
    evaluator.AskForPrefetch(_productOfInstanceDependency, input.DataObjectId);
    evaluator.AskForPrefetch(_prototypeCountDependency, input);
  }

  /// <summary>
  /// For each listed instance, computes its inner instances and invalidates each one's bottom id.
  /// When topContextId is not empty, it also invalidates that bottom id with the context appended
  /// on top, which is the same inner instance as seen from the enclosing instance.
  /// </summary>
  private void InvalidateInnerInstances(
    InstanceContextId topContextId,
    List<ProductInstanceId> nestedInstancesWithoutTopContext,
    IDependenciesEvaluator evaluator,
    IOutputInvalidator<ProductInstanceId> invalidator)
  {
    foreach (var nestedInstance in nestedInstancesWithoutTopContext)
    {
      var instancesInInstance = _innerInstancesProvider.GetInstancesInInstance(
        nestedInstance,
        evaluator,
        _productOfInstanceDependency,
        _nestedInstancesOfProductDependency,
        _prototypeCountDependency);
      if (instancesInInstance.Count != 0)
      {
        foreach (var nestedDeepInstance in instancesInInstance)
        {
          var bottomId = nestedDeepInstance.GetBottomInstanceId();
          invalidator.InvalidateOutput(bottomId);
          if (!topContextId.IsEmpty())
            invalidator.InvalidateOutput(bottomId.AppendToTop(topContextId));
        }
      }
    }
  }

  /// <summary>
  /// Groups changed product-of-instance inputs by their ModelId and wraps each input in a
  /// ProductInstanceId. GetOrAdd creates the list for the first input of a model, and later inputs
  /// of that model append to it.
  /// </summary>
  private Dictionary<ModelId, List<ProductInstanceId>> GetAddedInstancesWithOwnerProducts(
    IChangedInputsProvider changedInputsProvider)
  {
    var addedInstances = changedInputsProvider.GetChangedInputs(_productOfInstanceDependency);
    var addedInstancesWithOwnerProducts = new Dictionary<ModelId, List<ProductInstanceId>>();
    foreach (var addedInstance in addedInstances)
    {
      addedInstancesWithOwnerProducts.GetOrAdd(
        addedInstance.ModelId,
        static () => new List<ProductInstanceId>()).Add(new ProductInstanceId(addedInstance));
    }

    return addedInstancesWithOwnerProducts;
  }

  private void InvalidateChangedPrototypeInstances(
    IChangedInputsProvider changedInputsProvider,
    IDependenciesEvaluator evaluator,
    IOutputInvalidator<ProductInstanceId> invalidator)
  {
    // For each instance whose prototype count changed, invalidates the instance and its chain of
    // bottom ids, then the bottom ids of the instances inside it.
    foreach (var instanceWithPrototype in changedInputsProvider.GetChangedInputs(_prototypeCountDependency))
    {
      InvalidateBottomInstancesOfPrototype(instanceWithPrototype, invalidator);
      InvalidateInnerInstancesOfPrototype(instanceWithPrototype, evaluator, invalidator);
    }
  }

  private void InvalidateInnerInstancesOfPrototype(
    ProductInstanceId instanceWithPrototype,
    IDependenciesEvaluator evaluator,
    IOutputInvalidator<ProductInstanceId> invalidator)
  {
    foreach (var instanceInsidePrototype in _innerInstancesProvider.GetInstancesInInstance(
               instanceWithPrototype,
               evaluator,
               _productOfInstanceDependency,
               _nestedInstancesOfProductDependency,
               _prototypeCountDependency))
      invalidator.InvalidateOutput(instanceInsidePrototype.GetBottomInstanceId());
  }

  /// <summary>
  /// Invalidates the given id, then repeatedly replaces it with its bottom instance id and
  /// invalidates that. The loop stops once the current id has an empty context, so an id that
  /// starts with an empty context is invalidated once.
  /// </summary>
  private static void InvalidateBottomInstancesOfPrototype(
    ProductInstanceId instanceWithPrototype,
    IOutputInvalidator<ProductInstanceId> invalidator)
  {
    var currentId = instanceWithPrototype;
    invalidator.InvalidateOutput(currentId);
    while (!currentId.ContextId.IsEmpty())
    {
      currentId = currentId.GetBottomInstanceId();
      invalidator.InvalidateOutput(currentId);
    }
  }

  private HashSet<ProductInstanceId> GetAffectedInstancesOfChangedModels(
    IChangedInputsProvider changedInputsProvider,
    IDependenciesEvaluator evaluator)
  {
    // Changed inputs of the nested-instances dependency are ModelIds. They are widened to all
    // enclosing models before instances are looked up, and the callback supplies prototype counts
    // per id.
    var changedModels = changedInputsProvider.GetChangedInputs(_nestedInstancesOfProductDependency);
    var modelsOfInstancesToUpdate = GetAffectedModels(changedModels, evaluator);
    return _instancesAffectedByModelsProvider.GetInstancesOfModels(
      modelsOfInstancesToUpdate,
      evaluator,
      _topInstancesOfProductDependency,
      id => evaluator.GetData(_prototypeCountDependency, id));
  }

  /// <summary>
  /// Walks upward from the changed models with an explicit stack: a model popped for the first time
  /// is added, and the models of its top instances are pushed. HashSet.Add returns false for a
  /// model already seen, which stops revisits, so shared parents and cycles still end the walk.
  /// Example: A changed, A's top instances lie in B, and B's lie in C, which gives {A, B, C}.
  /// </summary>
  private HashSet<ModelId> GetAffectedModels (
    IEnumerable<ModelId> changedModels,
    IDependenciesEvaluator evaluator)
  {
    var changedItems = new HashSet<ModelId>();
    var stack = new Stack<ModelId>(changedModels);
    while (stack.Any())
    {
      var model = stack.Pop();
      if (changedItems.Add(model))
      {
        var topModelIds = evaluator.GetData(_topInstancesOfProductDependency, model);
        foreach (var topModelId in topModelIds)
          stack.Push(topModelId.ModelId);
      }
    }

    return changedItems;
  }
}
