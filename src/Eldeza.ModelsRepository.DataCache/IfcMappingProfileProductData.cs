/*
 * Immutable product identifier, product name and the set of format versions the product supports.
 */
using Prisarix.Collections.WriteProtected.Constant.Set;

using Eldeza.ModelsRepository.DataProvider;

namespace Eldeza.ModelsRepository.DataCache
{
    public sealed class IfcMappingProfileProductData
    {
        public IfcMappingProfileProductData(ProductId productId, string productName, ConstantSet<IfcVersion> supportedVersions)
        {
            Guard.ThrowIf.Argument.IsNull(productName);
            // The version set is a struct, so the check guards against a default, uninitialised
            // set; an empty set still passes.
            Guard.ThrowIf.Argument.IsStructNotInitialized(supportedVersions.IsValid);

            ProductId = productId;
            ProductName = productName;
            SupportedVersions = supportedVersions;
        }

        public ProductId ProductId { get; }

        public string ProductName { get; }

        public ConstantSet<IfcVersion> SupportedVersions { get; }
    }
}
