/*
 * Declares a view description interface marked with the ViewDescription attribute. It adds two
 * read-only members: an attached document and a documentation set view position.
 */
using Eldeza.ModelsRepository.BasicData.Documentation;
using Eldeza.ModelsRepository.PredefinedFamilies.ProductDescriptionDeclarations;

namespace Eldeza.Bim.Descriptions
{
    [ViewDescription]
    public interface IAttachedDocumentViewDescription : IViewDescription
    {
        IAttachedDocument         AttachedDocument           { get; }
        IDocumentationSetViewPosition DocumentationSetViewPosition { get; }
    }
}
