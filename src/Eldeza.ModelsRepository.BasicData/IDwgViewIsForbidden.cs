using Eldeza.ModelsRepository.PredefinedFamilies;

namespace Eldeza.ModelsRepository.BasicData;

/// <summary>
/// Facade of a family whose products get no DWG view.
/// </summary>
public interface IDwgViewIsForbidden : IPredefinedFamilyFacade;
