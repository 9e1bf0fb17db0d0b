/*
 * Declares a product-instance description that holds a global transformation matrix and an axis as
 * plain members, with no Presence wrapper.
 */
using Eldeza.ModelsRepository.PredefinedFamilies.ProductDescriptionDeclarations;
using Eldeza.ModelsRepository.BasicData;

namespace Eldeza.Bim.Descriptions;

[ProductInstanceDescription]
public interface IInstanceDescriptionWithAxis : IProductInstanceDescription
{
    IGlobalTransformationMatrix TransformationMatrix { get; }

    IAxis Axis { get; }
}
