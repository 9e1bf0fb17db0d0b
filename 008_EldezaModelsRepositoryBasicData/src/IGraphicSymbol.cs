using Eldeza.ModelsRepository.PredefinedFamilies;

namespace Eldeza.ModelsRepository.BasicData;

/// <summary>
/// Facade of a drawn graphic symbol.
/// </summary>
public interface IGraphicSymbol : IDrawable, IBlanketObject, IMultipleFamilyFacade;
