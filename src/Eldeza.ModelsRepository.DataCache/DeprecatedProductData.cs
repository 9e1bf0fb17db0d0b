/*
 * Immutable name and set of top instance identifiers for one product.
 */
using Prisarix.Collections.WriteProtected.Constant.Set;

using Eldeza.ModelsRepository.DataProvider;

namespace Eldeza.ModelsRepository.DataCache
{
    public sealed class DeprecatedProductData
    {
        public DeprecatedProductData(
            string name,
            ConstantSet<ProductInstanceId> topInstancesOfProduct)
        {
            Guard.ThrowIf.Argument.IsNull(name);
            // Rejects a default, uninitialised set struct by checking its IsValid flag; a valid
            // but empty set is accepted.
            Guard.ThrowIf.Argument.IsStructNotInitialized(topInstancesOfProduct.IsValid);

            Name = name;
            TopInstancesOfProduct = topInstancesOfProduct;
        }

        public string Name { get; }

        public ConstantSet<ProductInstanceId> TopInstancesOfProduct { get; }
    }
}
