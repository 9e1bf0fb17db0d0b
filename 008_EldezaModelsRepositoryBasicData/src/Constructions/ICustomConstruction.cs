namespace Eldeza.ModelsRepository.BasicData.Constructions;

/// <summary>
/// Facade of a construction of the user's own kind, with the number and name every construction
/// has.
/// </summary>
public interface ICustomConstruction : IConstruction;
