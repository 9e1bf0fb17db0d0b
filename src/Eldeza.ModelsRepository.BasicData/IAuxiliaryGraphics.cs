namespace Eldeza.ModelsRepository.BasicData;

/// <summary>
/// Marks families drawn as auxiliary graphics.
/// </summary>
public interface IAuxiliaryGraphics : IDrawable;
