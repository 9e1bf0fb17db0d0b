/*
 * Holds the template program products as a write-protected list. The list is validated through
 * IsValid, since a struct cannot be null.
 */
using Prisarix.Collections.WriteProtected.Constant.List;
using Prisarix.Common.Guard;
using Eldeza.ModelsRepository.BasicData;

namespace Eldeza.ModelsRepository.DataCache
{
    public sealed class TemplateProductsData : ITemplateProductsData
    {
        public TemplateProductsData(ConstantList<IProgramProductData> products)
        {
            ThrowIf.Argument.IsStructNotInitialized(products.IsValid, nameof(products));

            Products = products;
        }

        public ConstantList<IProgramProductData> Products { get; }
    }
}
