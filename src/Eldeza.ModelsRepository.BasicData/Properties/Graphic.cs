namespace Eldeza.ModelsRepository.BasicData.Properties;

/// <summary>
/// Names of the graphic families and of their properties, as their facades declare them.
/// </summary>
public static class Graphic
{
    /// <summary>
    /// Names of the ModelGraphic family's properties.
    /// </summary>
    public static class ModelGraphic
    {
        /// <summary>
        /// Name of the Transformation property.
        /// </summary>
        public const string Transformation = nameof(Transformation);
    }
}
