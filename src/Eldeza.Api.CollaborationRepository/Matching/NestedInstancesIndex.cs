/*
 * Groups a list of repository product instances by product id once, at construction, so callers
 * can read the whole list or the instances of a single product without rescanning.
 */
using Prisarix.Collections.WriteProtected.Constant.Dictionary;
using Prisarix.Collections.WriteProtected.Constant.List;
using Prisarix.Extensions;
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.ModelsRepository.Products;

namespace Eldeza.Api.CollaborationRepository.Matching;

internal sealed class NestedInstancesIndex
{
    private readonly ConstantDictionary<ModelId, ConstantList<IReadOnlyProductInstance>> _instancesByProduct;

    public NestedInstancesIndex(ConstantList<IReadOnlyProductInstance> instances)
    {
        // The list is a struct, so a default, uninitialized one is rejected here.
        Guard.ThrowIf.Argument.IsStructNotInitialized(instances.IsValid);

        Instances = instances;
        // The grouping is built eagerly and never changes afterwards, since both the list and the
        // dictionary are constant.
        _instancesByProduct = GroupByProduct(instances);
    }

    public ConstantList<IReadOnlyProductInstance> Instances { get; }

    /// <summary>
    /// The stored instances of the given product, in list order; empty when the owner holds none.
    /// </summary>
    public ConstantList<IReadOnlyProductInstance> OfProduct(IReadOnlyProduct product)
    {
        Guard.ThrowIf.Argument.IsNull(product);

        return _instancesByProduct.TryGetValue(product.ProductId, out var instances)
            ? instances
            : ConstantList<IReadOnlyProductInstance>.Empty;
    }

    private static ConstantDictionary<ModelId, ConstantList<IReadOnlyProductInstance>> GroupByProduct(ConstantList<IReadOnlyProductInstance> instances)
    {
        var instancesByProduct = new Dictionary<ModelId, List<IReadOnlyProductInstance>>();

        foreach (var instance in instances)
        {
            // GetOrAdd creates an empty group the first time a product id appears; instances are
            // appended in list order, which is why each group keeps the order of the source list.
            instancesByProduct.GetOrAdd(instance.Product.ProductId, () => []).Add(instance);
        }

        // The builder is sized to the number of distinct product ids found above.
        var builder = ConstantDictionary.CreateBuilder<ModelId, ConstantList<IReadOnlyProductInstance>>(instancesByProduct.Count);
        foreach (var (productId, productInstances) in instancesByProduct)
        {
            builder.Add(productId, productInstances.ToConstantList());
        }

        return builder.MoveToConstant();
    }
}
