using Eldeza.ModelsRepository.PredefinedFamilies;

namespace Eldeza.ModelsRepository.BasicData;

/// <summary>
/// Facade of a family whose product is no part of the domain model (documentation, templates), so it is
/// neither inserted into another product nor given model views.
/// </summary>
public interface INonModelProduct : IPredefinedFamilyFacade;
