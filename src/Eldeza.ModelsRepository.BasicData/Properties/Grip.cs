namespace Eldeza.ModelsRepository.BasicData.Properties;

/// <summary>
/// Names of the Grip family and of its properties, as its facade declares them.
/// </summary>
public static class Grip
{
    /// <summary>
    /// Name of the GripSize property.
    /// </summary>
    public const string GripSize = nameof(GripSize);
}
