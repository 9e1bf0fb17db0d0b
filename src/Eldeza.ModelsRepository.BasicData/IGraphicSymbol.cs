using Eldeza.ModelsRepository.PredefinedFamilies;

namespace Eldeza.ModelsRepository.BasicData;

/// <summary>
/// Facade of a drawn graphic symbol, placed in space by its transformation (150, 160, 199 and 205 read it).
/// </summary>
public interface IGraphicSymbol : ISpaceDrawable, IBlanketObject, IMultipleFamilyFacade;
