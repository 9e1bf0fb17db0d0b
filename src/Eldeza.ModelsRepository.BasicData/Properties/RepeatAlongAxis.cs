namespace Eldeza.ModelsRepository.BasicData.Properties;

/// <summary>
/// Names of the RepeatAlongAxis family and of its properties, as its facade declares them.
/// </summary>
public static class RepeatAlongAxis
{
    /// <summary>
    /// Name of the DistanceBetweenElements property.
    /// </summary>
    public const string DistanceBetweenElements = nameof(DistanceBetweenElements);

    /// <summary>
    /// Name of the MinimumLastSegmentLengthBetweenElements property.
    /// </summary>
    public const string MinimumLastSegmentLengthBetweenElements = nameof(MinimumLastSegmentLengthBetweenElements);

    /// <summary>
    /// Name of the Transformation property.
    /// </summary>
    public const string Transformation = nameof(Transformation);
}
