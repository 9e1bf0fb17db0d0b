namespace Eldeza.ModelsRepository.BasicData.Properties;

/// <summary>
/// Names of the GraphicSymbol family and of its properties, as its facade declares them.
/// </summary>
public static class GraphicSymbol
{
    /// <summary>
    /// Name of the LineType property.
    /// </summary>
    public const string LineType = nameof(LineType);

    /// <summary>
    /// Name of the OffsetPoints property.
    /// </summary>
    public const string OffsetPoints = nameof(OffsetPoints);
}
