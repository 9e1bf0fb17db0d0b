/*
 * Describes an old building instance by a building Presence plus leader-template and construction
 * Absences. These are the members of IAvailableOldBuildingProductDescription, moved to instance
 * level, without its deprecation absence.
 */
using Eldeza.ModelsRepository.BasicData;
using Eldeza.ModelsRepository.BasicData.Building;
using Eldeza.ModelsRepository.BasicData.Constructions;
using Eldeza.ModelsRepository.PredefinedFamilies.ProductDescriptionDeclarations;

namespace Eldeza.Constructions.Descriptions;

/// <summary>
/// Экземпляр старого здания без шаблона выносок и конструкции.
/// </summary>
[ProductInstanceDescription]
public interface IOldBuildingInstanceDescription : IProductInstanceDescription
{
    Presence<IBuilding> BuildingPresence { get; }

    Absence<ILeaderTemplate> LeaderTemplateAbsence { get; }

    Absence<IConstruction> ConstructionAbsence { get; }
}
