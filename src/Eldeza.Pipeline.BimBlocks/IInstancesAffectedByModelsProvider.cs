/*
 * Two lookups with identical inputs, each returning a set of product instances: the models, an
 * evaluator, a dependency on top-instances-of-product providers, and a function giving an
 * instance's optional prototype count.
 */
using Eldeza.ModelsRepository;
using Eldeza.ModelsRepository.BasicData;
using Eldeza.ModelsRepository.DataProvider;

namespace Eldeza.Pipeline.BimBlocks;

public interface IInstancesAffectedByModelsProvider
{
    public HashSet<ProductInstanceId> GetInstancesOfModels(HashSet<ModelId> models,
        IDependenciesEvaluator evaluator,
        IDependency<IConcurrentTopInstancesOfProductProvider> topInstancesOfProductDependency,
        Func<ProductInstanceId, uint?> prototypeCountFunc);

    public HashSet<ProductInstanceId> GetInstancesAffectedByModels(HashSet<ModelId> models,
        IDependenciesEvaluator evaluator,
        IDependency<IConcurrentTopInstancesOfProductProvider> topInstancesOfProductDependency,
        Func<ProductInstanceId, uint?> prototypeCountFunc);
}
