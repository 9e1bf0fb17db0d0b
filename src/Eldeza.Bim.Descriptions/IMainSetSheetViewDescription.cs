/*
 * Declares a view description that pairs a main set sheet with a documentation set view position,
 * mirroring the main-set-document view description.
 */
using Eldeza.ModelsRepository.PredefinedFamilies.ProductDescriptionDeclarations;

using Eldeza.ModelsRepository.BasicData.Documentation;

namespace Eldeza.Bim.Descriptions;

[ViewDescription]
public interface IMainSetSheetViewDescription : IViewDescription
{
    IMainSetSheet MainSetSheet { get; }

    IDocumentationSetViewPosition DocumentationSetViewPosition { get; }
}
