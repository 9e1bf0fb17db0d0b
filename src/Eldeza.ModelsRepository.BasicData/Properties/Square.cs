namespace Eldeza.ModelsRepository.BasicData.Properties;

/// <summary>
/// Names of the Square family and of its properties, as its facade declares them.
/// </summary>
public static class Square
{
    /// <summary>
    /// Name of the SideLength property.
    /// </summary>
    public const string SideLength = nameof(SideLength);
}
