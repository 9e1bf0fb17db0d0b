/*
 * Record linking a product to the imported project it aggregates and to the product's name; being
 * a record, two instances with equal property values compare equal.
 */
using Eldeza.ModelsRepository.DataProvider;

namespace Eldeza.ModelsRepository.DataCache
{
    public sealed record IfcAggregatingProductData
    {
        public IfcAggregatingProductData(ProductId productId, ImportedIfcProjectId ifcProjectId, string productName)
        {
            Guard.ThrowIf.Argument.IsNull(productName);

            ProductId = productId;
            IfcProjectId = ifcProjectId;
            ProductName = productName;
        }

        public ProductId ProductId { get; }

        public ImportedIfcProjectId IfcProjectId { get; }

        public string ProductName { get; }
    }
}
