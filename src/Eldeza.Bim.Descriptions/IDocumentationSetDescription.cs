/*
 * Declares a product description interface that adds one read-only member, a Presence of
 * IDocumentationSet, to IProductDescription.
 */
using Eldeza.ModelsRepository.BasicData.Documentation;
using Eldeza.ModelsRepository.PredefinedFamilies.ProductDescriptionDeclarations;

namespace Eldeza.Bim.Descriptions
{
    [ProductDescription]
    public interface IDocumentationSetDescription : IProductDescription
    {
        Presence<IDocumentationSet> DocumentationSetPresence { get; }
    }
}
