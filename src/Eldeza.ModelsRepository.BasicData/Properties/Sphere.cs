namespace Eldeza.ModelsRepository.BasicData.Properties;

/// <summary>
/// Names of the Sphere family and of its properties, as its facade declares them.
/// </summary>
public static class Sphere
{
    /// <summary>
    /// Name of the Radius property.
    /// </summary>
    public const string Radius = nameof(Radius);
}
