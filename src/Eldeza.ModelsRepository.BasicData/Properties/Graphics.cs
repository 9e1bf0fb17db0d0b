namespace Eldeza.ModelsRepository.BasicData.Properties;

/// <summary>
/// Names of the Graphics family and of its properties, as its facade declares them.
/// </summary>
public static class Graphics
{
    /// <summary>
    /// Name of the Color property.
    /// </summary>
    public const string Color = nameof(Color);

    /// <summary>
    /// Name of the Faces property.
    /// </summary>
    public const string Faces = nameof(Faces);

    /// <summary>
    /// Name of the Mesh property.
    /// </summary>
    public const string Mesh = nameof(Mesh);

    /// <summary>
    /// Name of the Vertices property.
    /// </summary>
    public const string Vertices = nameof(Vertices);
}
