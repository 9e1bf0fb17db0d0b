/*
 * Declares a product description interface that exposes the IDocumentationSet directly as a
 * read-only member, not wrapped in a Presence.
 */
using Eldeza.ModelsRepository.BasicData.Documentation;
using Eldeza.ModelsRepository.PredefinedFamilies.ProductDescriptionDeclarations;

namespace Eldeza.Bim.Descriptions
{
    [ProductDescription]
    public interface IDocumentationSetProductDescription : IProductDescription
    {
        IDocumentationSet DocumentationSet { get; }
    }
}
