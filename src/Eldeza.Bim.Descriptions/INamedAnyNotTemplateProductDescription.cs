/*
 * Declares a product description that pairs an Absence-wrapped template product with a directly
 * held product name.
 */
using Eldeza.ModelsRepository.PredefinedFamilies.ProductDescriptionDeclarations;

using Eldeza.ModelsRepository.BasicData;

namespace Eldeza.Bim.Descriptions;

[ProductDescription]
public interface INamedAnyNotTemplateProductDescription : IProductDescription
{
    Absence<ITemplateProduct> TemplateProductAbsence { get; }

    IProductName Name { get; }
}
