using Eldeza.ModelsRepository.PredefinedFamilies;

namespace Eldeza.ModelsRepository.BasicData.Constructions;

/// <summary>
/// Facade of the level construction (the new form of a building's level), with the number and
/// name every construction has.
/// </summary>
[PredefinedFamily("{4EA37E48-5917-471F-8060-34F6840FF0F4}", "NewLevel")]
public interface INewLevel : IConstruction;
