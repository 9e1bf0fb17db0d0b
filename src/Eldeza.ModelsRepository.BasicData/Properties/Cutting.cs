namespace Eldeza.ModelsRepository.BasicData.Properties;

/// <summary>
/// Names of the Cutting family and of its properties, as its facade declares them.
/// </summary>
public static class Cutting
{
    /// <summary>
    /// Name of the CutDirection property.
    /// </summary>
    public const string CutDirection = nameof(CutDirection);

    /// <summary>
    /// Name of the CutLength property.
    /// </summary>
    public const string CutLength = nameof(CutLength);

    /// <summary>
    /// Name of the CutStart property.
    /// </summary>
    public const string CutStart = nameof(CutStart);
}
