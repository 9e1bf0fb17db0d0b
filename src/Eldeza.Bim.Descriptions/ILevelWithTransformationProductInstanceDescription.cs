/*
 * Declares a product-instance description that pairs a directly held level with a Presence-wrapped
 * global transformation matrix exposed as TransformationPresence.
 */
using Eldeza.ModelsRepository.PredefinedFamilies.ProductDescriptionDeclarations;
using Eldeza.ModelsRepository.BasicData;
using Eldeza.ModelsRepository.BasicData.Levels;

namespace Eldeza.Bim.Descriptions;

[ProductInstanceDescription]
public interface ILevelWithTransformationProductInstanceDescription : IProductInstanceDescription
{
    ILevel Level { get; }

    Presence<IGlobalTransformationMatrix> TransformationPresence { get; }
}
