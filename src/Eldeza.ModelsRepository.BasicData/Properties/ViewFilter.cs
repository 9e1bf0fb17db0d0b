namespace Eldeza.ModelsRepository.BasicData.Properties;

/// <summary>
/// Names of the ViewFilter family and of its properties, as its facade declares them.
/// </summary>
public static class ViewFilter
{
    /// <summary>
    /// Name of the HiddenSystemProductIds property.
    /// </summary>
    public const string HiddenSystemProductIds = nameof(HiddenSystemProductIds);
}
