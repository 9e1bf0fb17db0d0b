using Eldeza.ModelsRepository.PredefinedFamilies;

namespace Eldeza.ModelsRepository.BasicData;

/// <summary>
/// Facade of a family whose products are drawn.
/// </summary>
public interface IDrawable : IPredefinedFamilyFacade;
