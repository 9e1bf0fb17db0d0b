using Eldeza.ModelsRepository.PredefinedFamilies;

namespace Eldeza.ModelsRepository.BasicData.Constructions;

/// <summary>
/// Facade of a construction of the user's own kind, with the number and name every construction
/// has.
/// </summary>
[PredefinedFamily("{FC7A3C35-9FFC-4F8A-A34A-C5EDFC4DEB53}", "CustomConstruction")]
public interface ICustomConstruction : IConstruction;
