/*
 * Declares a product-instance description whose single member is the trace surface incut points
 * family.
 */
using Eldeza.ModelsRepository.PredefinedFamilies.ProductDescriptionDeclarations;
using Eldeza.ModelsRepository.BasicData;

namespace Eldeza.Bim.Descriptions;

[ProductInstanceDescription]
public interface IInstanceWithSurfaceIncutPoints : IProductInstanceDescription
{
    ITraceSurfaceIncutPoints IncutPoints { get; }
}
