namespace Eldeza.ModelsRepository.BasicData.Constructions;

/// <summary>
/// Facade of the building construction (the new form of a building), with the number and name every
/// construction has.
/// </summary>
public interface INewBuilding : IConstruction;
