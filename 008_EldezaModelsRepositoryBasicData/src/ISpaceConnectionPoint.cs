using Eldeza.ModelsRepository.PredefinedFamilies;

namespace Eldeza.ModelsRepository.BasicData;

/// <summary>
/// Facade of a connection point placed in space.
/// </summary>
public interface ISpaceConnectionPoint : IConnectionPoint, IPredefinedFamilyFacade;
