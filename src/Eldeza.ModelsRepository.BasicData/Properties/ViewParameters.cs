namespace Eldeza.ModelsRepository.BasicData.Properties;

/// <summary>
/// Names of the ViewParameters family and of its properties, as its facade declares them.
/// </summary>
public static class ViewParameters
{
    /// <summary>
    /// Name of the CircleStoreyRadius property.
    /// </summary>
    public const string CircleStoreyRadius = nameof(CircleStoreyRadius);

    /// <summary>
    /// Name of the LabelStoreyHeight property.
    /// </summary>
    public const string LabelStoreyHeight = nameof(LabelStoreyHeight);

    /// <summary>
    /// Name of the LevelCircleRadius property.
    /// </summary>
    public const string LevelCircleRadius = nameof(LevelCircleRadius);

    /// <summary>
    /// Name of the LevelLabelHeight property.
    /// </summary>
    public const string LevelLabelHeight = nameof(LevelLabelHeight);

    /// <summary>
    /// Name of the ShowProjection property.
    /// </summary>
    public const string ShowProjection = nameof(ShowProjection);
}
