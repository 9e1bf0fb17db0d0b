using Eldeza.ModelsRepository.BasicData;
using Eldeza.ModelsRepository.BasicData.Constructions;
using Eldeza.ModelsRepository.BasicData.Levels;
using Eldeza.ModelsRepository.PredefinedFamilies.ProductDescriptionDeclarations;

namespace Eldeza.Constructions.Descriptions;

/// <summary>
/// Продукт старого уровня, ещё не перенесённый в конструкции: уровень есть, шаблона выносок, конструкции и пометки устаревания нет.
/// </summary>
[ProductDescription]
public interface IAvailableOldLevelProductDescription : IProductDescription
{
    Presence<ILevel> LevelPresence { get; }

    Absence<ILeaderTemplate> LeaderTemplateAbsence { get; }

    Absence<IConstruction> ConstructionAbsence { get; }

    Absence<IDeprecatedObject> DeprecationAbsence { get; }
}
