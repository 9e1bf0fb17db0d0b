/*
 * Declares a product description that pairs a Presence-wrapped level with an Absence-wrapped
 * non-model product, like the building, room and connection-point variants.
 */
using Eldeza.ModelsRepository.PredefinedFamilies.ProductDescriptionDeclarations;

using Eldeza.ModelsRepository.BasicData;
using Eldeza.ModelsRepository.BasicData.Levels;

namespace Eldeza.Bim.Descriptions;

[ProductDescription]
public interface IProductWithLevelDescription : IProductDescription
{
    Presence<ILevel> LevelPresence { get; }

    Absence<INonModelProduct> NonModelProductAbsence { get; }
}
