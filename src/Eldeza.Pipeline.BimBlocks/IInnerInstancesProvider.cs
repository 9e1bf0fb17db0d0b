/*
 * Contract for finding the product instances inside one instance. Implementations receive an
 * evaluator and dependencies on product, nested-instance and prototype-count providers; a call
 * logger in this document decorates it.
 */
using Eldeza.ModelsRepository;
using Eldeza.ModelsRepository.BasicData;
using Eldeza.ModelsRepository.DataProvider;

namespace Eldeza.Pipeline.BimBlocks;

public interface IInnerInstancesProvider
{
    IReadOnlySet<ProductInstanceId> GetInstancesInInstance(ProductInstanceId instance, IDependenciesEvaluator evaluator, IDependency<IConcurrentProductOfInstanceProvider> productOfInstanceDependency, IDependency<IConcurrentNestedInstancesOfProductProvider> nestedInstancesOfProductDependency, IDependency<IConcurrentPrototypeCountProvider> prototypeCountDependency);
}
