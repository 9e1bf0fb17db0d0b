/*
 * Declares a product-instance description made of three Presence-wrapped members: a space graphic
 * model, a level and a global transformation matrix.
 */
using Eldeza.ModelsRepository.PredefinedFamilies.ProductDescriptionDeclarations;
using Eldeza.ModelsRepository.BasicData;
using Eldeza.ModelsRepository.BasicData.Levels;

namespace Eldeza.Bim.Descriptions;

[ProductInstanceDescription]
public interface ILevelInstanceDescription : IProductInstanceDescription
{
    Presence<ISpaceGraphicModel> GraphicModelPresence { get; }

    Presence<ILevel> LevelPresence { get; }

    Presence<IGlobalTransformationMatrix> GlobalTransformationMatrix { get; }
}
