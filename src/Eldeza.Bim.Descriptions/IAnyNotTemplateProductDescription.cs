/*
 * Declares a product description interface. On top of IProductDescription it adds one read-only
 * member, an Absence of ITemplateProduct.
 */
using Eldeza.ModelsRepository.BasicData;
using Eldeza.ModelsRepository.PredefinedFamilies.ProductDescriptionDeclarations;

namespace Eldeza.Bim.Descriptions
{
    [ProductDescription]
    public interface IAnyNotTemplateProductDescription : IProductDescription
    {
        Absence<ITemplateProduct> TemplateProductAbsence { get; }
    }
}
