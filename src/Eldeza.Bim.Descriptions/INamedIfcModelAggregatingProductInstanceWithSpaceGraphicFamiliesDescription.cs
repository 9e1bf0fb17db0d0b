/*
 * Declares a product-instance description that merges the named space-graphic-families composition
 * with the IFC-model-aggregating object description, and adds one documentation project presence
 * that is nullable.
 */
using Eldeza.ModelsRepository.PredefinedFamilies.ProductDescriptionDeclarations;

using Eldeza.ModelsRepository.BasicData.Documentation;

namespace Eldeza.Bim.Descriptions;

[ProductInstanceDescription]
public interface INamedIfcModelAggregatingProductInstanceWithSpaceGraphicFamiliesDescription : 
    INamedSpaceGraphicFamiliesCompositionDescription, IIfcModelAggregatingObjectDescription, IProductInstanceDescription
{
    Presence<IDocumentationProject>? DocumentationProjectPresence { get; }
}
