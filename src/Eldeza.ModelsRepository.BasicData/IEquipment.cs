using Eldeza.ModelsRepository.PredefinedFamilies;

namespace Eldeza.ModelsRepository.BasicData;

/// <summary>
/// Facade of a family that makes its product a piece of equipment (a fitting measured between its
/// connection points).
/// </summary>
public interface IEquipment : IPredefinedFamilyFacade;
