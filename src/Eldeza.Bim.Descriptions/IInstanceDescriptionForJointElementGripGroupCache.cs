/*
 * Declares a product-instance description that holds a global transformation matrix and a space
 * connection point directly, with neither wrapped in Presence.
 */
using Eldeza.ModelsRepository.PredefinedFamilies.ProductDescriptionDeclarations;
using Eldeza.ModelsRepository.BasicData;

namespace Eldeza.Bim.Descriptions;

[ProductInstanceDescription]
public interface IInstanceDescriptionForJointElementGripGroupCache : IProductInstanceDescription
{
    IGlobalTransformationMatrix GlobalTransformationMatrix { get; }

    ISpaceConnectionPoint ConnectionPoint { get; }
}
