/*
 * Computes, for a product instance, the ids of the top-level instances inside it, in that
 * instance's context. BuildData resolves the instance's product and reads the nested instances of
 * that product's model, grouped by model. It also reads the instance's prototype count, and each
 * nested instance becomes one id, or one id per copy when a count is present. InvalidateInput
 * marks results stale from three change sources: the product of an instance, the nested instances
 * of a model, and the prototype count. AskForPrefetch requests the two inputs that BuildData reads
 * directly from the input.
 */
using Eldeza.Functional;
using Eldeza.ModelsRepository.DataProvider;

namespace Eldeza.Pipeline.BimBlocks;

/// <summary>
/// BIM-блок экземпляров верхнего уровня внутри экземпляра изделия: вложенные экземпляры его изделия в контексте
/// экземпляра (с прототипом: каждая копия), без экземпляров внутри них.
/// </summary>
public sealed class ConcurrentTopInstancesInsideInstanceProvider : IConcurrentTopInstancesInsideInstanceProvider
{
    private readonly IDependency<IConcurrentProductOfInstanceProvider> _productOfInstanceDependency;
    private readonly IDependency<IConcurrentNestedInstancesOfProductProvider> _nestedInstancesOfProductDependency;
    private readonly IDependency<IConcurrentTopInstancesOfProductProvider> _topInstancesOfProductDependency;
    private readonly IDependency<IConcurrentPrototypeCountProvider> _prototypeCountDependency;
    /// <summary>
    /// Maps changed models to the instances whose results depend on them; only InvalidateInput uses
    /// it.
    /// </summary>
    private readonly IInstancesAffectedByModelsProvider _instancesAffectedByModelsProvider;

    public ConcurrentTopInstancesInsideInstanceProvider(
        IDependency<IConcurrentProductOfInstanceProvider> productOfInstanceDependency,
        IDependency<IConcurrentNestedInstancesOfProductProvider> nestedInstancesOfProductDependency,
        IDependency<IConcurrentTopInstancesOfProductProvider> topInstancesOfProductDependency,
        IDependency<IConcurrentPrototypeCountProvider> prototypeCountDependency,
        IInstancesAffectedByModelsProvider instancesAffectedByModelsProvider)
    {
        Guard.ThrowIf.Argument.IsNull(instancesAffectedByModelsProvider);
        Guard.ThrowIf.Argument.IsNull(prototypeCountDependency);
        Guard.ThrowIf.Argument.IsNull(topInstancesOfProductDependency);
        Guard.ThrowIf.Argument.IsNull(nestedInstancesOfProductDependency);
        Guard.ThrowIf.Argument.IsNull(productOfInstanceDependency);

        _productOfInstanceDependency = productOfInstanceDependency;
        _nestedInstancesOfProductDependency = nestedInstancesOfProductDependency;
        _topInstancesOfProductDependency = topInstancesOfProductDependency;
        _prototypeCountDependency = prototypeCountDependency;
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

        // An instance whose product changed, or one inside a model whose nested instances changed,
        // or one whose prototype count changed, gets other top instances.
        foreach (var instance in changedInputsProvider.GetChangedInputs(_productOfInstanceDependency))
        {
            // The product dependency is read with a data object id, so each changed input is
            // wrapped back into a ProductInstanceId before it is invalidated.
            invalidator.InvalidateOutput(new ProductInstanceId(instance));
        }

        // The set drops repeated model ids. The provider also gets the top-instances dependency
        // and a callback that reads the prototype count for each id it visits.
        var changedModels = new HashSet<ModelId>(changedInputsProvider.GetChangedInputs(_nestedInstancesOfProductDependency));
        foreach (var instance in _instancesAffectedByModelsProvider.GetInstancesOfModels(
                     changedModels,
                     evaluator,
                     _topInstancesOfProductDependency,
                     id => evaluator.GetData(_prototypeCountDependency, id)))
        {
            invalidator.InvalidateOutput(instance);
        }

        foreach (var instance in changedInputsProvider.GetChangedInputs(_prototypeCountDependency))
        {
            invalidator.InvalidateOutput(instance);
        }
    }

    public IReadOnlyCollection<ProductInstanceId> BuildData(
        ProductInstanceId input,
        Optional<IReadOnlyCollection<ProductInstanceId>> currentResult,
        IDependenciesEvaluator evaluator)
    {
        Guard.ThrowIf.Argument.IsNull(evaluator);

        var instances = new List<ProductInstanceId>();
        var product = evaluator.GetData(_productOfInstanceDependency, input.DataObjectId);
        if (!product.HasValue)
        {
            // A missing product yields an empty list, not None, so the result is always a
            // collection.
            return instances;
        }

        // Every id built below carries this context, so each result records the input instance as
        // its container.
        var contextId = input.ToContextId();
        var prototypeCount = evaluator.GetData(_prototypeCountDependency, input);
        foreach (var (model, nestedInstances) in evaluator.GetData(_nestedInstancesOfProductDependency, product.Value.ModelId))
        {
            // Products the instance is already inside are skipped, as the inner instances provider skips them.
            if (input.IsInnerOf(model))
            {
                continue;
            }

            foreach (var nestedInstance in nestedInstances)
            {
                if (prototypeCount.HasValue)
                {
                    // With a prototype count, each nested instance expands into one id per copy
                    // index with the same model and id. For example, a count of 3 gives indices 0,
                    // 1 and 2, and a count of 0 gives no ids for that instance.
                    for (uint index = 0; index < prototypeCount.Value; index++)
                    {
                        instances.Add(new ProductInstanceId(new(nestedInstance.ModelId, nestedInstance.Id, index), contextId));
                    }
                }
                else
                {
                    // Without a count, the nested instance is used as it stands, only placed in
                    // the input's context.
                    instances.Add(new ProductInstanceId(nestedInstance, contextId));
                }
            }
        }

        return instances;
    }

    public void AskForPrefetch(ProductInstanceId input, IPrefetcher prefetcher)
    {
        Guard.ThrowIf.Argument.IsNull(prefetcher);

        prefetcher.AskForPrefetch(_productOfInstanceDependency, input.DataObjectId);
        // Nested instances are not prefetched: they are read by the product's model id, which is
        // only known after the product is fetched.
        prefetcher.AskForPrefetch(_prototypeCountDependency, input);
    }
}
