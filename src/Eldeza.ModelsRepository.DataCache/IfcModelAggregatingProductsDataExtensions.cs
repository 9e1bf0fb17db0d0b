/*
 * Lookups over an aggregating-products list, by product or by imported project. Both do linear
 * scans of the same list. ContainsProduct is a thin wrapper over the single-product lookup. The
 * project lookup collects every match into a new list.
 */
using System.Diagnostics.CodeAnalysis;

using Prisarix.Collections.WriteProtected.Constant.List;

using Eldeza.ModelsRepository.DataProvider;

namespace Eldeza.ModelsRepository.DataCache
{
    public static class IfcModelAggregatingProductsDataExtensions
    {
        public static bool ContainsProduct(this IIfcModelAggregatingProductsData data, ProductId productId)
        {
            Guard.ThrowIf.Argument.IsNull(data);

            return data.TryGetAggregatingProductData(productId, out _);
        }

        public static bool TryGetAggregatingProductData(
            this IIfcModelAggregatingProductsData data,
            ProductId productId,
            [MaybeNullWhen(false)] out IfcAggregatingProductData product)
        {
            Guard.ThrowIf.Argument.IsNull(data);

            // Linear scan that stops at the first product with a matching identifier, so if
            // identifiers repeat, later records are never returned.
            foreach (IfcAggregatingProductData aggregatingProduct in data.AggregatingProducts)
            {
                if (aggregatingProduct.ProductId == productId)
                {
                    product = aggregatingProduct;
                    return true;
                }
            }

            // No match leaves the out value null and returns false, which the MaybeNullWhen
            // attribute tells callers to expect.
            product = null;
            return false;
        }

        public static ConstantList<IfcAggregatingProductData> GetAggregatingProductsData(
            this IIfcModelAggregatingProductsData data,
            ImportedIfcProjectId ifcProjectId)
        {
            Guard.ThrowIf.Argument.IsNull(data);

            // Collects every record for the project, keeping the source order; the builder is
            // filled in the loop and then frozen.
            ConstantList<IfcAggregatingProductData>.Builder products = ConstantList.CreateBuilder<IfcAggregatingProductData>();
            foreach (IfcAggregatingProductData aggregatingProduct in data.AggregatingProducts)
            {
                if (aggregatingProduct.IfcProjectId.Equals(ifcProjectId))
                {
                    products.Add(aggregatingProduct);
                }
            }

            // When nothing matches, the result is an empty list rather than null.
            return products.MoveToConstant();
        }
    }
}
