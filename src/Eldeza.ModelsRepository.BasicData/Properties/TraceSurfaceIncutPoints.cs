namespace Eldeza.ModelsRepository.BasicData.Properties;

/// <summary>
/// Names of the TraceSurfaceIncutPoints family and of its properties, as its facade declares them.
/// </summary>
public static class TraceSurfaceIncutPoints
{
}
