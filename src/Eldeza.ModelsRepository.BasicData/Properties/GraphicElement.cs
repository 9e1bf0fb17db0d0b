namespace Eldeza.ModelsRepository.BasicData.Properties;

/// <summary>
/// Names of the GraphicElement family and of its properties, as its facade declares them.
/// </summary>
public static class GraphicElement
{
    /// <summary>
    /// Name of the Transformation property.
    /// </summary>
    public const string Transformation = nameof(Transformation);
}
