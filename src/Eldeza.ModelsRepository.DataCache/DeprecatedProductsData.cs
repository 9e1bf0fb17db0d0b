/*
 * Immutable list of product identifiers, guarded so that the list struct has been initialised.
 */
using Prisarix.Collections.WriteProtected.Constant.List;

using Eldeza.ModelsRepository.DataProvider;

namespace Eldeza.ModelsRepository.DataCache
{
    public sealed class DeprecatedProductsData
    {
        public DeprecatedProductsData(ConstantList<ProductId> deprecatedProductIds)
        {
            Guard.ThrowIf.Argument.IsStructNotInitialized(deprecatedProductIds.IsValid);

            DeprecatedProductIds = deprecatedProductIds;
        }

        public ConstantList<ProductId> DeprecatedProductIds { get; }
    }
}
