namespace Eldeza.ModelsRepository.BasicData.Properties;

/// <summary>
/// Names of the ModelGraphic family and of its properties, as its facade declares them.
/// </summary>
public static class ModelGraphic
{
}
