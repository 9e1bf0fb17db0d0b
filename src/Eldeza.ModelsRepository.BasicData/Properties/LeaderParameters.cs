namespace Eldeza.ModelsRepository.BasicData.Properties;

/// <summary>
/// Names of the LeaderParameters family and of its properties, as its facade declares them.
/// </summary>
public static class LeaderParameters
{
    /// <summary>
    /// Name of the LeaderArrowLength property.
    /// </summary>
    public const string LeaderArrowLength = nameof(LeaderArrowLength);

    /// <summary>
    /// Name of the LeaderExtensionLineElementLength property.
    /// </summary>
    public const string LeaderExtensionLineElementLength = nameof(LeaderExtensionLineElementLength);
}
