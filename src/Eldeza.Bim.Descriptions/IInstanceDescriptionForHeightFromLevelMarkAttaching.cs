/*
 * Declares a product-instance description that combines the product's current level with two
 * Presence-wrapped members: a global transformation matrix, and a space graphic model exposed
 * under the name LocalTransformationPresence.
 */
using Eldeza.ModelsRepository.PredefinedFamilies.ProductDescriptionDeclarations;

using Eldeza.ModelsRepository.BasicData;
using Eldeza.ModelsRepository.BasicData.Levels;

namespace Eldeza.Bim.Descriptions;

[ProductInstanceDescription]
public interface IInstanceDescriptionForHeightFromLevelMarkAttaching : IProductInstanceDescription
{
    IProductCurrentLevel CurrentLevel { get; }

    Presence<IGlobalTransformationMatrix> GlobalTransformationPresence { get; }

    Presence<ISpaceGraphicModel> LocalTransformationPresence { get; }
}
