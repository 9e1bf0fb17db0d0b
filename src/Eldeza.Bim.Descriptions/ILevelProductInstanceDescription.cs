/*
 * Declares a product-instance description whose single member is a level, held directly without
 * Presence.
 */
using Eldeza.ModelsRepository.PredefinedFamilies.ProductDescriptionDeclarations;

using Eldeza.ModelsRepository.BasicData.Levels;

namespace Eldeza.Bim.Descriptions;

[ProductInstanceDescription]
public interface ILevelProductInstanceDescription : IProductInstanceDescription
{
    ILevel Level { get; }
}
