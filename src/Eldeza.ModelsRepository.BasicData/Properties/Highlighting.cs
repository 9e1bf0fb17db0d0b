namespace Eldeza.ModelsRepository.BasicData.Properties;

/// <summary>
/// Names of the Highlighting family and of its properties, as its facade declares them.
/// </summary>
public static class Highlighting
{
    /// <summary>
    /// Name of the ElementHighlightingMode property.
    /// </summary>
    public const string ElementHighlightingMode = nameof(ElementHighlightingMode);
}
