/*
 * View shape of a reference document view: its view path and its position in a documentation set,
 * which may be null.
 */
using Eldeza.ModelsRepository.PredefinedFamilies.ProductDescriptionDeclarations;
using Eldeza.ModelsRepository.BasicData;
using Eldeza.ModelsRepository.BasicData.Documentation;
using Eldeza.ModelsRepository.PredefinedFamilies;

namespace Eldeza.Bim.Descriptions;

[ViewDescription]
public interface IReferenceDocumentViewDescription : IViewDescription
{
    IViewPath ViewPath { get; }

    IDocumentationSetViewPosition? DocumentationSetViewPosition { get; }
}
