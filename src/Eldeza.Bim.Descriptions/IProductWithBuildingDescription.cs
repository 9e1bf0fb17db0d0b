/*
 * Declares a product description that pairs a Presence-wrapped building with an Absence-wrapped
 * non-model product.
 */
using Eldeza.ModelsRepository.PredefinedFamilies.ProductDescriptionDeclarations;

using Eldeza.ModelsRepository.BasicData;
using Eldeza.ModelsRepository.BasicData.Building;

namespace Eldeza.Bim.Descriptions;

[ProductDescription]
public interface IProductWithBuildingDescription : IProductDescription
{
    Presence<IBuilding> BuildingPresence { get; }

    Absence<INonModelProduct> NonModelProductAbsence { get; }
}
