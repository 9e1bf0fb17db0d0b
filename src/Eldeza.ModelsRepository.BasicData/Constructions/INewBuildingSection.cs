using Eldeza.ModelsRepository.PredefinedFamilies;

namespace Eldeza.ModelsRepository.BasicData.Constructions;

/// <summary>
/// Facade of the building section construction (a part of a building between its levels and the
/// building itself), with the number and name every construction has.
/// </summary>
[PredefinedFamily("{B2D420EA-2690-4BF6-9FB6-D906438227EC}", "NewBuildingSection")]
public interface INewBuildingSection : IConstruction;
