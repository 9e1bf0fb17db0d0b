using Eldeza.ModelsRepository.PredefinedFamilies;

namespace Eldeza.ModelsRepository.BasicData;

/// <summary>
/// Facade of a family whose products are hidden from the user.
/// </summary>
public interface IHiddenProduct : IPredefinedFamilyFacade;
