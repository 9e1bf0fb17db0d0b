/*
 * Describes an old level instance by a level Presence plus leader-template and construction
 * Absences. These are the members of IAvailableOldLevelProductDescription, moved to instance
 * level, without its deprecation absence.
 */
using Eldeza.ModelsRepository.BasicData;
using Eldeza.ModelsRepository.BasicData.Constructions;
using Eldeza.ModelsRepository.BasicData.Levels;
using Eldeza.ModelsRepository.PredefinedFamilies.ProductDescriptionDeclarations;

namespace Eldeza.Constructions.Descriptions;

/// <summary>
/// Экземпляр старого уровня без шаблона выносок и конструкции.
/// </summary>
[ProductInstanceDescription]
public interface IOldLevelInstanceDescription : IProductInstanceDescription
{
    Presence<ILevel> LevelPresence { get; }

    Absence<ILeaderTemplate> LeaderTemplateAbsence { get; }

    Absence<IConstruction> ConstructionAbsence { get; }
}
