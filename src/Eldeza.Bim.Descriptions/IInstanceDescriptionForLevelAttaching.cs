/*
 * Declares a product-instance description that combines two Absence-wrapped members, one for level
 * and one for building, with a Presence-wrapped product name.
 */
using Eldeza.ModelsRepository.PredefinedFamilies.ProductDescriptionDeclarations;

using Eldeza.ModelsRepository.BasicData;
using Eldeza.ModelsRepository.BasicData.Building;
using Eldeza.ModelsRepository.BasicData.Levels;

namespace Eldeza.Bim.Descriptions;

[ProductInstanceDescription]
public interface IInstanceDescriptionForLevelAttaching : IProductInstanceDescription
{
    Absence<ILevel> LevelAbsence { get; }

    Absence<IBuilding> BuildingAbsence { get; }

    Presence<IProductName> Name { get; }
}
