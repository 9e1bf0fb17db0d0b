using Eldeza.ModelsRepository.BasicData;
using Eldeza.ModelsRepository.BasicData.Building;
using Eldeza.ModelsRepository.BasicData.Constructions;
using Eldeza.ModelsRepository.PredefinedFamilies.ProductDescriptionDeclarations;

namespace Eldeza.Constructions.Descriptions;

/// <summary>
/// Продукт старого здания, ещё не перенесённый в конструкции: здание есть, шаблона выносок, конструкции и пометки устаревания нет.
/// </summary>
[ProductDescription]
public interface IAvailableOldBuildingProductDescription : IProductDescription
{
    Presence<IBuilding> BuildingPresence { get; }

    Absence<ILeaderTemplate> LeaderTemplateAbsence { get; }

    Absence<IConstruction> ConstructionAbsence { get; }

    Absence<IDeprecatedObject> DeprecationAbsence { get; }
}
