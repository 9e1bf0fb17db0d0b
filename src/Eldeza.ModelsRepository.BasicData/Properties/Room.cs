namespace Eldeza.ModelsRepository.BasicData.Properties;

/// <summary>
/// Names of the Room family and of its properties, as its facade declares them.
/// </summary>
public static class Room
{
    /// <summary>
    /// Name of the Height property.
    /// </summary>
    public const string Height = nameof(Height);

    /// <summary>
    /// Name of the Name property.
    /// </summary>
    public const string Name = nameof(Name);

    /// <summary>
    /// Name of the Number property.
    /// </summary>
    public const string Number = nameof(Number);

    /// <summary>
    /// Name of the ReferencePoints property.
    /// </summary>
    public const string ReferencePoints = nameof(ReferencePoints);
}
