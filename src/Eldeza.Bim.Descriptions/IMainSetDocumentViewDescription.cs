/*
 * Declares a view description, marked with the ViewDescription attribute, that pairs a main set
 * document with a documentation set view position.
 */
using Eldeza.ModelsRepository.PredefinedFamilies.ProductDescriptionDeclarations;

using Eldeza.ModelsRepository.BasicData.Documentation;

namespace Eldeza.Bim.Descriptions;

[ViewDescription]
public interface IMainSetDocumentViewDescription : IViewDescription
{
    IMainSetDocument MainSetDocument { get; }

    IDocumentationSetViewPosition DocumentationSetViewPosition { get; }
}
