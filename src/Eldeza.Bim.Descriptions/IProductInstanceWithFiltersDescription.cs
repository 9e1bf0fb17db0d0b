/*
 * Declares a product-instance description whose single member is a read-only list of product
 * filters.
 */
using Eldeza.ModelsRepository.PredefinedFamilies.ProductDescriptionDeclarations;
using Eldeza.ModelsRepository.BasicData;
using System.Collections.Generic;

namespace Eldeza.Bim.Descriptions;

[ProductInstanceDescription]
public interface IProductInstanceWithFiltersDescription : IProductInstanceDescription
{
    IReadOnlyList<IProductFilter> ProductFilteringFamilies { get; }
}
