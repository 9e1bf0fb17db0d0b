/*
 * Declares a product description interface whose one added read-only member holds an
 * IDocumentationSetStampTemplates under the name Templates.
 */
using Eldeza.ModelsRepository.BasicData.Documentation;
using Eldeza.ModelsRepository.PredefinedFamilies.ProductDescriptionDeclarations;

namespace Eldeza.Bim.Descriptions
{
    [ProductDescription]
    public interface IDocumentationSetStampTemplatesProductDescription : IProductDescription
    {
        IDocumentationSetStampTemplates Templates { get; }
    }
}
