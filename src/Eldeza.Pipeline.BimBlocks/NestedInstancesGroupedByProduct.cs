/*
 * Holds repository instance ids grouped by product model in a constant dictionary, with the total
 * instance count computed on first request and then cached. Equality and hashing look only at the
 * dictionary, so two values over equal dictionaries compare equal even though each holds its own
 * Lazy.
 */
using Eldeza.ModelsRepository.DataProvider;
using Prisarix.Collections.WriteProtected.Constant.Dictionary;
using Prisarix.Collections.WriteProtected.Constant.List;
using System.Linq;

namespace Eldeza.Pipeline.BimBlocks
{
    public readonly record struct NestedInstancesGroupedByProduct
    {
        private readonly ConstantDictionary<ModelId, ConstantList<RepositoryObjectId>> _instancesByProduct;
        private readonly Lazy<int> _instancesCount;

        public NestedInstancesGroupedByProduct(ConstantDictionary<ModelId, ConstantList<RepositoryObjectId>> instancesByProduct)
        {
            Guard.ThrowIf.Argument.IsStructNotInitialized(instancesByProduct.IsValid, nameof(instancesByProduct));

            _instancesByProduct = instancesByProduct;
            // The lambda captures the parameter rather than the field, because a lambda inside a
            // struct cannot capture this.
            _instancesCount = new(() => EvaluateInstancesCount(instancesByProduct));
        }

        public int NestedInstancesCount() => _instancesCount.Value;

        public bool Equals(NestedInstancesGroupedByProduct other) => _instancesByProduct.Equals(other._instancesByProduct);

        public override int GetHashCode() => _instancesByProduct.GetHashCode();

        /// <summary>
        /// The products whose instances are nested.
        /// </summary>
        public IEnumerable<ModelId> Products() => _instancesByProduct.Keys;

        /// <summary>
        /// Each product with its nested instances.
        /// </summary>
        public ConstantDictionary<ModelId, ConstantList<RepositoryObjectId>>.Enumerator GetEnumerator() =>
            _instancesByProduct.GetEnumerator();

        private static int EvaluateInstancesCount(ConstantDictionary<ModelId, ConstantList<RepositoryObjectId>> instancesByProduct)
        {
            // Total across all products. For example, P1 → [a, b] and P2 → [c] gives 3.
            return instancesByProduct.Values.Sum(instances => instances.Count);
        }
    }
}
