namespace Eldeza.ModelsRepository.BasicData.Properties;

/// <summary>
/// Names of the ViewPath family and of its properties, as its facade declares them.
/// </summary>
public static class ViewPath
{
    /// <summary>
    /// Name of the Catalog property.
    /// </summary>
    public const string Catalog = nameof(Catalog);
}
