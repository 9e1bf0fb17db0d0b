/*
 * Declares a product-instance description with Absence-wrapped system, level and building members
 * and a Presence-wrapped product name; it has the member shape of the level-attaching description
 * plus a system member.
 */
using Eldeza.ModelsRepository.PredefinedFamilies.ProductDescriptionDeclarations;

using Eldeza.ModelsRepository.BasicData;
using Eldeza.ModelsRepository.BasicData.Building;
using Eldeza.ModelsRepository.BasicData.Levels;

namespace Eldeza.Bim.Descriptions;

[ProductInstanceDescription]
public interface IInstanceDescriptionForSystemAttaching : IProductInstanceDescription
{
    Absence<ISystem> SystemAbsence { get; }

    Absence<ILevel> LevelAbsence { get; }

    Absence<IBuilding> BuildingAbsence { get; }

    Presence<IProductName> Name { get; }
}
