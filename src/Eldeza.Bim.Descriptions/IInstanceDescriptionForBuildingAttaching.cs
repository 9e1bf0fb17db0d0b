/*
 * Declares a product-instance description whose single member is a Presence-wrapped level.
 */
using Eldeza.ModelsRepository.PredefinedFamilies.ProductDescriptionDeclarations;

using Eldeza.ModelsRepository.BasicData.Levels;

namespace Eldeza.Bim.Descriptions;

[ProductInstanceDescription]
public interface IInstanceDescriptionForBuildingAttaching : IProductInstanceDescription
{
    Presence<ILevel> LevelPresence { get; }
}
