/*
 * Declares a product instance description interface. It adds a global transformation matrix and a
 * space connection point, both read-only, to IProductInstanceDescription.
 */
using Eldeza.ModelsRepository.BasicData;
using Eldeza.ModelsRepository.PredefinedFamilies.ProductDescriptionDeclarations;

namespace Eldeza.Bim.Descriptions
{
    [ProductInstanceDescription]
    public interface IGlobalInstanceWithConnectionDescription : IProductInstanceDescription
    {
        IGlobalTransformationMatrix GlobalTransformationMatrix { get; }
        ISpaceConnectionPoint       ConnectionPoint            { get; }
    }
}
