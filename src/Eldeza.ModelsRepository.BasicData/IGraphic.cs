using Eldeza.ModelsRepository.PredefinedFamilies;

namespace Eldeza.ModelsRepository.BasicData;

/// <summary>
/// Facade of a drawn graphic.
/// </summary>
public interface IGraphic : IDrawable;
