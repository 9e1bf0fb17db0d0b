namespace Eldeza.ModelsRepository.BasicData.Constructions;

/// <summary>
/// Facade of the level construction (the new form of a building's level), with the number and
/// name every construction has.
/// </summary>
public interface INewLevel : IConstruction;
