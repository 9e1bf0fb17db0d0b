using Eldeza.ModelsRepository.PredefinedFamilies;

namespace Eldeza.ModelsRepository.BasicData.Constructions;

/// <summary>
/// Facade of the building construction (the new form of a building), with the number and name
/// every construction has.
/// </summary>
[PredefinedFamily("{22C278DF-25D4-4E9B-8550-96DCC82060FA}", "NewBuilding")]
public interface INewBuilding : IConstruction;
