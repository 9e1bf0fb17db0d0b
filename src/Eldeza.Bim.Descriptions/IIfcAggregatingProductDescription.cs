/*
 * Declares a product description interface that pairs an IFC model aggregating product with a
 * product name, both exposed as read-only members.
 */
using Eldeza.ModelsRepository.BasicData;
using Eldeza.ModelsRepository.PredefinedFamilies.ProductDescriptionDeclarations;

namespace Eldeza.Bim.Descriptions
{
    [ProductDescription]
    public interface IIfcAggregatingProductDescription : IProductDescription
    {
        IIfcModelAggregatingProduct IfcModelAggregatingProduct { get; }
        IProductName                ProductName                { get; }
    }
}
