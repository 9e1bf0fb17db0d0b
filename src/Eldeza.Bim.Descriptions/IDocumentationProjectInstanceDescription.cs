/*
 * Declares a product instance description interface that extends IProductInstanceDescription with
 * one read-only member, a Presence of IDocumentationProject.
 */
using Eldeza.ModelsRepository.BasicData.Documentation;
using Eldeza.ModelsRepository.PredefinedFamilies.ProductDescriptionDeclarations;

namespace Eldeza.Bim.Descriptions
{
    [ProductInstanceDescription]
    public interface IDocumentationProjectInstanceDescription : IProductInstanceDescription
    {
        Presence<IDocumentationProject> DocumentationProjectPresence { get; }
    }
}
