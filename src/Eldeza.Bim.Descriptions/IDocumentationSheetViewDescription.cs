/*
 * Declares a view description interface that combines ISpaceDwgViewDescription with
 * IViewDescription. It adds a Presence of IDocumentationSheet and a documentation set view
 * position.
 */
using Eldeza.ModelsRepository.BasicData.Documentation;
using Eldeza.ModelsRepository.PredefinedFamilies.ProductDescriptionDeclarations;

namespace Eldeza.Bim.Descriptions
{
    [ViewDescription]
    public interface IDocumentationSheetViewDescription : ISpaceDwgViewDescription, IViewDescription
    {
        Presence<IDocumentationSheet> DocumentationSheetPresence  { get; }
        IDocumentationSetViewPosition    DocumentationSetViewPosition { get; }
    }
}
