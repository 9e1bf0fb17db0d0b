/*
 * Declares a view description that pairs a reference document with its documentation set view
 * position.
 */
using Eldeza.ModelsRepository.PredefinedFamilies.ProductDescriptionDeclarations;

namespace Eldeza.Bim.Descriptions;

/// <summary>Описание вида, окружающего документ из документации</summary>
[ViewDescription]
public interface IReferenceDocumentFacadeViewDescription : IViewDescription
{
    Eldeza.ModelsRepository.BasicData.Documentation.IReferenceDocument ReferenceDocument { get; }

    /// <summary>
    /// Not nullable here, unlike DocumentationSetViewPosition in IReferenceDocumentViewDescription.
    /// </summary>
    Eldeza.ModelsRepository.BasicData.Documentation.IDocumentationSetViewPosition DocumentationSetViewPosition { get; }
}
