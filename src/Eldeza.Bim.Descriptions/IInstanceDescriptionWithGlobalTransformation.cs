/*
 * Declares a product-instance description whose single member is a global transformation matrix,
 * held directly rather than through Presence.
 */
using Eldeza.ModelsRepository.PredefinedFamilies.ProductDescriptionDeclarations;

using Eldeza.ModelsRepository.BasicData;

namespace Eldeza.Bim.Descriptions;

[ProductInstanceDescription]
public interface IInstanceDescriptionWithGlobalTransformation : IProductInstanceDescription
{
    IGlobalTransformationMatrix GlobalTransformation { get; }
}
